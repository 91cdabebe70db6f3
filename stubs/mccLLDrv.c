/*
 * Stand-in for mccLLDrv.dll, the USB data loggers' driver, which this machine lacks. Built as
 * libmccLLDrv.so, which Mono loads for [DllImport("mccLLDrv.dll")] in DeviceManager.cs.
 *
 * It serves one logger, to any number of opens, from the folder named by the environment
 * variable USB500_LOGGER. The folder holds the logger's images as hex text:
 *   config.hex   configuration image; llSetConfigImage writes it back here
 *   data.hex     data (sample memory) image
 *   session.hex  session image of the USB-600 family, read as 4096 bytes
 * In these files "#" starts a comment, "size N" gives the image length in bytes (decimal), "HHHH:"
 * moves to a hex offset, and every other word is a hex byte stored at the next offset. Bytes
 * never given are zero. With the variable unset or the folder or a file missing, the calls
 * return 1 (BADBOARD), which the program reports as no logger.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define NOERRORS 0
#define BADBOARD 1
#define BADBUFFERSIZE 2
#define BADPOINTER 3

static int handle;

/* The path of name in the logger folder, or 0 when the variable is unset. */
static const char *image_path(const char *name)
{
	static char path[4096];
	const char *dir = getenv("USB500_LOGGER");
	if (dir == 0 || *dir == 0)
		return 0;
	snprintf(path, sizeof path, "%s/%s", dir, name);
	return path;
}

/* Reads an image into a new buffer; returns its length, or -1 when it cannot be read. */
static long read_image(const char *name, unsigned char **image)
{
	const char *path = image_path(name);
	FILE *f = path ? fopen(path, "r") : 0;
	long size = -1, end = 0, pos = 0, cap = 4096;
	char word[64];
	int c;

	if (f == 0)
		return -1;
	*image = calloc(cap, 1);
	while (fscanf(f, "%63s", word) == 1) {
		if (word[0] == '#') {
			while ((c = fgetc(f)) != EOF && c != '\n')
				;
		} else if (strcmp(word, "size") == 0) {
			if (fscanf(f, "%ld", &size) != 1)
				break;
		} else if (word[strlen(word) - 1] == ':') {
			pos = strtol(word, 0, 16);
		} else {
			if (pos >= cap) {
				*image = realloc(*image, pos * 2);
				memset(*image + cap, 0, pos * 2 - cap);
				cap = pos * 2;
			}
			(*image)[pos++] = (unsigned char)strtol(word, 0, 16);
			if (pos > end)
				end = pos;
		}
	}
	fclose(f);
	if (size < 0)
		size = end;
	if (size > cap) {
		*image = realloc(*image, size);
		memset(*image + cap, 0, size - cap);
	}
	return size;
}

/* Copies an image into the caller's buffer, which must be as long as the image unless padded. */
static int get_image(const char *name, unsigned char *buffer, int bufferSize, int padded)
{
	unsigned char *image;
	long size = read_image(name, &image);

	if (size < 0)
		return BADBOARD;
	if (buffer == 0) {
		free(image);
		return BADPOINTER;
	}
	if (!padded && bufferSize != size) {
		free(image);
		return BADBUFFERSIZE;
	}
	memset(buffer, 0, bufferSize);
	memcpy(buffer, image, size < bufferSize ? size : bufferSize);
	free(image);
	return NOERRORS;
}

static int get_size(const char *name, int *size)
{
	unsigned char *image;
	long length = read_image(name, &image);

	if (length < 0)
		return BADBOARD;
	free(image);
	*size = (int)length;
	return NOERRORS;
}

void *llOpenDevice(void)
{
	return &handle;
}

int llCloseDevice(void *h)
{
	return NOERRORS;
}

int llGetConfigSize(void *h, int *size)
{
	return get_size("config.hex", size);
}

int llGetConfigImage(void *h, unsigned char *buffer, int bufferSize)
{
	return get_image("config.hex", buffer, bufferSize, 0);
}

/* Writes the image back as hex text, sixteen bytes a line, leaving out lines of zeros. */
int llSetConfigImage(void *h, const unsigned char *buffer, int bufferSize)
{
	const char *path = image_path("config.hex");
	FILE *f = path ? fopen(path, "w") : 0;
	int line, i;

	if (f == 0)
		return BADBOARD;
	fprintf(f, "# configuration image written by llSetConfigImage\nsize %d\n", bufferSize);
	for (line = 0; line < bufferSize; line += 16) {
		for (i = line; i < bufferSize && i < line + 16 && buffer[i] == 0; i++)
			;
		if (i == bufferSize || i == line + 16)
			continue;
		fprintf(f, "%04x:", line);
		for (i = line; i < bufferSize && i < line + 16; i++)
			fprintf(f, " %02x", buffer[i]);
		fprintf(f, "\n");
	}
	fclose(f);
	return NOERRORS;
}

int llGetDataSize(void *h, int *size)
{
	return get_size("data.hex", size);
}

int llGetDataImage(void *h, unsigned char *buffer, int bufferSize)
{
	return get_image("data.hex", buffer, bufferSize, 0);
}

int llGetSessionImage(void *h, unsigned char *buffer, int bufferSize)
{
	return get_image("session.hex", buffer, bufferSize, 1);
}
