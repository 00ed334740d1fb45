/* Stand-in for the two calls of Windows' user32.dll that MibeVik.glass makes, for Mono off Windows.
   It keeps each window's values by (hWnd, nIndex); src/MibeVik.csproj builds it into libuser32.so. */
#include <stdlib.h>

struct entry { int hWnd, nIndex, value; struct entry *next; };
static struct entry *entries;

static struct entry *find(int hWnd, int nIndex)
{
    struct entry *e;
    for (e = entries; e; e = e->next)
        if (e->hWnd == hWnd && e->nIndex == nIndex)
            return e;
    return NULL;
}

int GetWindowLong(int hWnd, int nIndex)
{
    struct entry *e = find(hWnd, nIndex);
    return e ? e->value : 0;
}

int SetWindowLong(int hWnd, int nIndex, int newLong)
{
    struct entry *e = find(hWnd, nIndex);
    int previous = e ? e->value : 0;
    if (!e) {
        e = calloc(1, sizeof *e);
        e->hWnd = hWnd;
        e->nIndex = nIndex;
        e->next = entries;
        entries = e;
    }
    e->value = newLong;
    return previous;
}
