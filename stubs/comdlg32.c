/* Stand-in for Windows' comdlg32.dll, which these machines lack: no window is shown. The dialog's
   Title is printed as a prompt and one line of standard input is the chosen path; an empty line,
   a path longer than MaxFile allows or the end of input cancels. */
#include <stdio.h>
#include <string.h>

typedef struct {
	int StructSize;
	void *Owner, *Instance;
	char *Filter, *CustomFilter;
	int MaxCustomFilter, FilterIndex;
	char *File;
	int MaxFile;
	char *FileTitle;
	int MaxFileTitle;
	char *InitialDirectory, *Title;
	int Flags;
	short FileOffset, FileExtension;
	char *DefaultExt;
	void *CustomData, *Hook;
	char *TemplateName;
	void *Reserved;
	int ReservedFlags, FlagsEx;
} OpenFileName;

static int Ask(OpenFileName *openFileName)
{
	char line[4096];
	size_t length;
	printf("%s: ", openFileName->Title ? openFileName->Title : "");
	fflush(stdout);
	if (!fgets(line, sizeof line, stdin))
		return 0;
	length = strcspn(line, "\r\n");
	if (length == 0 || length >= (size_t)openFileName->MaxFile)
		return 0;
	memcpy(openFileName->File, line, length);
	openFileName->File[length] = 0;
	return 1;
}

int GetOpenFileName(OpenFileName *openFileName)
{
	return Ask(openFileName);
}

int GetSaveFileName(OpenFileName *openFileName)
{
	return Ask(openFileName);
}
