/* Stand-in for user32.dll on this machine (loaded by Mono as libuser32.so):
 * RegisterWindowMessage gives one message id (0xC000 and up) per name, letter case ignored. */
#include <string.h>
#include <strings.h>

static char names[256][128];
static int count;

unsigned int RegisterWindowMessage(const char *name)
{
    int i;
    if (!name || !*name) return 0;
    for (i = 0; i < count; i++)
        if (!strcasecmp(names[i], name)) return 0xC000 + i;
    if (count == 256) return 0;
    strncpy(names[count], name, sizeof(names[count]) - 1);
    return 0xC000 + count++;
}
