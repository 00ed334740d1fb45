/*
 * A UserControl that paints no background and sets the transparent extended window style, so what
 * lies beneath shows through. It also lets subscribers see messages before normal preprocessing.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MibeVik {

    public class glass : UserControl {

        public const int GWL_STYLE = (-16);
        public const int GWL_EXSTYLE = (-20);
        public const int WS_EX_TRANSPARENT = 0x00000020;

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(int hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(int hWnd, int nIndex, int newLong);

        public glass() {
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        }
        protected override void OnHandleCreated(EventArgs e) {
            // Reading the current extended style and OR-ing in the flag keeps the other style
            // bits; this reruns whenever the handle is recreated.
            SetWindowLong(
                this.Handle.ToInt32(), 
                GWL_EXSTYLE, 
                GetWindowLong(this.Handle.ToInt32(), GWL_EXSTYLE) | WS_EX_TRANSPARENT
            );
            base.OnHandleCreated(e);
        }
        protected override void OnPaintBackground(PaintEventArgs e) {
        }
        public delegate void MessageHandler(object sender, ref Message oMsg, ref bool bOk);
        public event MessageHandler MessageEvent;
        public override bool PreProcessMessage(ref Message oMsg) {
            bool bRes = false;
            if (MessageEvent != null) MessageEvent(this, ref oMsg, ref bRes);
            // A handler that sets bOk to true marks the message handled, and base preprocessing is
            // then skipped.
            return bRes || base.PreProcessMessage(ref oMsg);
        }

    }

}
