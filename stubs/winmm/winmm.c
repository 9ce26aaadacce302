/* Stand-in for Windows' winmm.dll on Linux: takes the MCI strings that CheckIn's SoundPlayer sends
 * (open a file under an alias, play, close) and prints what it plays to standard error instead of
 * sounding it. Build: gcc -shared -fPIC -o libwinmm.so winmm.c, next to CheckIn.exe. */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_INVALID_DEVICE_NAME 263
#define MCIERR_FILE_NOT_FOUND 275

static char open_alias[256];
static char open_file[4096];

int mciSendString(const char *command, char *returnValue, unsigned int returnLength, void *callback)
{
    char file[4096], alias[256];

    if (returnValue && returnLength) returnValue[0] = '\0';
    if (sscanf(command, "open \"%4095[^\"]\" type %*s alias %255s", file, alias) == 2) {
        if (access(file, R_OK) != 0) {
            fprintf(stderr, "winmm: file not found: %s\n", file);
            return MCIERR_FILE_NOT_FOUND;
        }
        strcpy(open_file, file);
        strcpy(open_alias, alias);
        return 0;
    }
    if (sscanf(command, "play %255s", alias) == 1) {
        if (!open_alias[0] || strcmp(alias, open_alias) != 0) return MCIERR_INVALID_DEVICE_NAME;
        fprintf(stderr, "winmm: playing %s\n", open_file);
        return 0;
    }
    if (sscanf(command, "close %255s", alias) == 1) {
        if (!open_alias[0] || strcmp(alias, open_alias) != 0) return MCIERR_INVALID_DEVICE_NAME;
        open_alias[0] = open_file[0] = '\0';
        return 0;
    }
    return MCIERR_UNRECOGNIZED_COMMAND;
}
