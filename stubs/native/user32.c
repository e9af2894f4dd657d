/* Stand-in for Windows' user32 (SetCursorPos, SetCursor, LoadCursorFromFile), loaded by Mono
 * as libuser32.so from the program's folder. There is no Windows cursor here: the stand-in keeps
 * the cursor position and the current cursor handle, and hands out one handle per file name. */
#include <stdint.h>
#include <string.h>

static int cursor_x, cursor_y;
static intptr_t current_cursor;
static char cursor_files[16][256];

int SetCursorPos(int x, int y)
{
    cursor_x = x;
    cursor_y = y;
    return 1;
}

intptr_t SetCursor(intptr_t cursor)
{
    intptr_t previous = current_cursor;
    current_cursor = cursor;
    return previous;
}

intptr_t LoadCursorFromFile(const char *file_name)
{
    int i;
    if (file_name == NULL)
        return 0;
    for (i = 0; i < 16; i++) {
        if (cursor_files[i][0] == '\0')
            strncpy(cursor_files[i], file_name, sizeof cursor_files[i] - 1);
        if (strcmp(cursor_files[i], file_name) == 0)
            return i + 1;
    }
    return 0;
}
