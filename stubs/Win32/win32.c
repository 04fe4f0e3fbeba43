/* Stand-in for the Win32 user32/imm32 entry points the add-in calls (SendMessageA with EM_GETRECT and
   EM_SETRECTNP, ImmGetContext, ImmAssociateContext, ImmReleaseContext): a small table per window keeps
   the formatting rectangle set and the input context associated, and answers with them. */
#include <stdint.h>
#include <stdlib.h>

#define EM_GETRECT 0x00B2
#define EM_SETRECTNP 0x00B4

/* The library cannot see a window's client size, so a window with no rectangle set answers a
   zero-origin one of a usual text box size. */
#define DEFAULT_RIGHT 100
#define DEFAULT_BOTTOM 30

typedef struct { int32_t left, top, right, bottom; } RECT;

typedef struct
{
    intptr_t hwnd;
    int has_rect;
    RECT rect;
    int has_imc;
    intptr_t himc;
} WINDOW_ENTRY;

static WINDOW_ENTRY *entries;
static int entry_count, entry_capacity;
static intptr_t next_himc = 0x1000;

static WINDOW_ENTRY *find_entry(intptr_t hwnd)
{
    for (int i = 0; i < entry_count; i++)
        if (entries[i].hwnd == hwnd)
            return &entries[i];
    if (entry_count == entry_capacity)
    {
        entry_capacity = entry_capacity ? entry_capacity * 2 : 64;
        entries = realloc(entries, entry_capacity * sizeof(WINDOW_ENTRY));
    }
    WINDOW_ENTRY *e = &entries[entry_count++];
    e->hwnd = hwnd;
    e->has_rect = 0;
    e->has_imc = 0;
    e->himc = 0;
    return e;
}

int SendMessageA(intptr_t hwnd, int msg, intptr_t wparam, RECT *lparam)
{
    WINDOW_ENTRY *e = find_entry(hwnd);
    if (msg == EM_GETRECT)
    {
        if (e->has_rect)
            *lparam = e->rect;
        else
        {
            lparam->left = 0;
            lparam->top = 0;
            lparam->right = DEFAULT_RIGHT;
            lparam->bottom = DEFAULT_BOTTOM;
        }
    }
    else if (msg == EM_SETRECTNP)
    {
        e->rect = *lparam;
        e->has_rect = 1;
    }
    return 0;
}

/* A window starts with an input context of its own; once associated (even with none), it keeps that. */
static void ensure_imc(WINDOW_ENTRY *e)
{
    if (!e->has_imc)
    {
        e->himc = next_himc++;
        e->has_imc = 1;
    }
}

intptr_t ImmGetContext(intptr_t hwnd)
{
    WINDOW_ENTRY *e = find_entry(hwnd);
    ensure_imc(e);
    return e->himc;
}

intptr_t ImmAssociateContext(intptr_t hwnd, intptr_t himc)
{
    WINDOW_ENTRY *e = find_entry(hwnd);
    ensure_imc(e);
    intptr_t previous = e->himc;
    e->himc = himc;
    return previous;
}

/* Contexts are kept per window, not counted, so releasing one has nothing to free. */
int ImmReleaseContext(intptr_t hwnd, intptr_t himc)
{
    return 1;
}
