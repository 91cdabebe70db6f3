/*
 * Stand-in for the PC speaker on Linux (this machine has none): it exports kernel32's Beep and
 * user32's MessageBeep, which Beeper.cs and Wire.cs (Beep = true) call. Mono reaches it through
 * the <dllmap>s in TalroRix.dll.config and TalroRix.Sys.dll.config. Each beep is reported on
 * stderr and takes its duration, as the speaker would; MessageBeep sounds the default beep,
 * taken here as 440 Hz for 200 ms. Built by 001_TalroRix/TalroRix.csproj with gcc into
 * libbeep.so next to TalroRix.dll.
 */
#include <errno.h>
#include <stdio.h>
#include <time.h>

static void sound(int frequency, int duration)
{
	struct timespec ts;

	fprintf(stderr, "beep: %d Hz, %d ms\n", frequency, duration);
	fflush(stderr);
	ts.tv_sec = duration / 1000;
	ts.tv_nsec = (long)(duration % 1000) * 1000000L;
	/* Mono's signals (e.g. for the GC) cut a sleep short: sleep out the rest */
	while (nanosleep(&ts, &ts) == -1 && errno == EINTR)
		;
}

/* BOOL Beep(DWORD dwFreq, DWORD dwDuration): nonzero on success */
int Beep(int frequency, int duration)
{
	sound(frequency, duration);
	return 1;
}

/* BOOL MessageBeep(UINT uType): any type, -1 included, plays the default beep */
int MessageBeep(int type)
{
	sound(440, 200);
	return 1;
}
