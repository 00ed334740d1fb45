/*
 * Shows a form holding a glass overlay. It checks that the overlay's handle is created, that its
 * window has the WS_EX_TRANSPARENT extended style, and that PreProcessMessage returns whatever the
 * MessageEvent listener sets in bOk.
 */
using System.Windows.Forms;
using MibeVik;
using Xunit;

public class GlassTests
{
    [Fact]
    public void GlassIsTransparentAndListenersDecideKeyMessages()
    {
        using (var form = new Form())
        {
            var overlay = new glass();
            bool created = false, handled = false;
            overlay.HandleCreated += (sender, e) => created = true;
            overlay.MessageEvent += (object sender, ref Message oMsg, ref bool bOk) => bOk = handled;
            form.Controls.Add(overlay);
            form.Show();

            Assert.True(created);
            int style = glass.GetWindowLong(overlay.Handle.ToInt32(), glass.GWL_EXSTYLE);
            Assert.Equal(glass.WS_EX_TRANSPARENT, style & glass.WS_EX_TRANSPARENT);

            // 0x100 is WM_KEYDOWN, here for the A key.
            var key = Message.Create(overlay.Handle, 0x100, (System.IntPtr)(int)Keys.A, System.IntPtr.Zero);
            Assert.False(overlay.PreProcessMessage(ref key));
            handled = true;
            Assert.True(overlay.PreProcessMessage(ref key));
        }
    }
}
