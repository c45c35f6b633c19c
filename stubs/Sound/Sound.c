/* Stand-in for the Windows sound calls WigUtils makes: winmm.dll PlaySoundA and Kernel32.dll Beep, mapped to this
   library (libSound.so) by dllmap entries in Player.exe.config. This machine has no sound device, so each call is
   accepted and told as one line on standard error. */
#include <stdio.h>
#include <string.h>

#define SND_MEMORY 0x0004

/* data is a whole in-memory WAVE image when SND_MEMORY is set, otherwise a file name (NULL stops the sound). */
int PlaySoundA(const unsigned char *data, void *module, unsigned int flags)
{
    if (data == NULL)
        fprintf(stderr, "sound: stop\n");
    else if ((flags & SND_MEMORY) && memcmp(data, "RIFF", 4) == 0)
        fprintf(stderr, "sound: play %u bytes of WAVE data\n", (unsigned int)(*(const unsigned int *)(data + 4) + 8));
    else if (flags & SND_MEMORY)
        fprintf(stderr, "sound: play in-memory data\n");
    else
        fprintf(stderr, "sound: play %s\n", (const char *)data);
    fflush(stderr);
    return 1;
}

int Beep(unsigned int frequency, unsigned int duration)
{
    fprintf(stderr, "sound: beep %u Hz for %u ms\n", frequency, duration);
    fflush(stderr);
    return 1;
}
