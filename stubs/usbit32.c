/* Stand-in for usbit32.dll, the native imaging library: each NAME.img file in the folder $USBIT32_DRIVES is a removable drive, its volume the folder NAME/ beside it. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>
#include <zlib.h>

static char names[64][256];
static unsigned count, cursor;
static volatile unsigned progress;

static int byname(const void *a, const void *b) { return strcmp(a, b); }

/* The drive's file name, NAME.img, or NULL for no such drive. */
static const char *named(unsigned device) { return device >= 1 && device <= count ? names[device - 1] : NULL; }

/* The drive file's path, or with volume set its volume folder's path ending in '/'; 0 for no such drive. */
static int drive(unsigned device, char *path, size_t size, int volume)
{
	const char *name = named(device);
	if (!name)
		return 0;
	if (volume)
		snprintf(path, size, "%s/%.*s/", getenv("USBIT32_DRIVES"), (int)strlen(name) - 4, name);
	else
		snprintf(path, size, "%s/%s", getenv("USBIT32_DRIVES"), name);
	return 1;
}

int ClearDevices(void) { count = 0; return 1; }

int FindDevices(void)
{
	const char *folder = getenv("USBIT32_DRIVES");
	DIR *d = folder ? opendir(folder) : NULL;
	struct dirent *e;
	size_t n;
	count = 0;
	if (!d)
		return 0;
	while ((e = readdir(d)) && count < 64)
		if ((n = strlen(e->d_name)) > 4 && n < 256 && !strcmp(e->d_name + n - 4, ".img"))
			strcpy(names[count++], e->d_name);
	closedir(d);
	qsort(names, count, sizeof names[0], byname);
	return 1;
}

int FindVolumes(void)
{
	char path[4096];
	for (unsigned device = 1; drive(device, path, sizeof path, 1); device++)
		mkdir(path, 0755);
	return 1;
}

unsigned GetFirstDevice(int physical) { cursor = 1; return count ? cursor : 0; }
unsigned GetNextDevice(int physical) { return cursor < count ? ++cursor : 0; }

static int text(char *out, unsigned size, const char *value)
{
	if (!value)
		return 0;
	snprintf(out, size, "%s", value);
	return 1;
}

int GetFriendlyName(unsigned device, char *out, unsigned size) { return text(out, size, named(device)); }

int GetVolumePath(unsigned device, char *out, unsigned size) { return drive(device, out, size, 1); }

int GetVolumeName(unsigned device, char *out, unsigned size)
{
	const char *name = named(device);
	if (!name)
		return 0;
	snprintf(out, size, "%.*s", (int)strlen(name) - 4, name);
	return 1;
}

int GetVolumeFS(unsigned device, char *out, unsigned size) { return text(out, size, named(device) ? "FAT32" : NULL); }

unsigned GetSerialNumber(unsigned device, char *out, unsigned size)
{
	if (!named(device))
		return 0;
	snprintf(out, size, "USBIT32-%04u", device);
	return strlen(out);
}

unsigned long long GetDeviceSize(unsigned device)
{
	char path[4096];
	struct stat st;
	return drive(device, path, sizeof path, 0) && !stat(path, &st) ? (unsigned long long)st.st_size : 0;
}

unsigned GetProgress(unsigned device) { return progress; }

/* Writes the (gzip or raw) image over the drive from byte 0, keeping the drive's size, and empties its volume. */
int RestoreVolume(unsigned device, const char *file, unsigned compression, int physical, int sizeignore, int trunc, unsigned *error)
{
	char path[4096], entry[4096], buf[65536];
	unsigned long long size = GetDeviceSize(device), total = 0, done = 0;
	gzFile in = gzopen(file, "rb");
	FILE *out;
	DIR *d;
	struct dirent *e;
	int n;
	progress = 0;
	*error = 1;
	if (!in)
		return 0;
	while ((n = gzread(in, buf, sizeof buf)) > 0)
		total += n;
	if (n < 0 || total > size || gzrewind(in) || !drive(device, path, sizeof path, 0) || !(out = fopen(path, "r+b"))) {
		gzclose(in);
		return 0;
	}
	while ((n = gzread(in, buf, sizeof buf)) > 0 && fwrite(buf, 1, n, out) == (size_t)n)
		progress = (unsigned)((done += n) * 100 / total);
	gzclose(in);
	if (fclose(out) || done != total)
		return 0;
	drive(device, path, sizeof path, 1);
	if ((d = opendir(path))) {
		while ((e = readdir(d)))
			if (snprintf(entry, sizeof entry, "%s%s", path, e->d_name) > 0 && e->d_type == DT_REG)
				unlink(entry);
		closedir(d);
	}
	progress = 100;
	*error = 0;
	return 1;
}
