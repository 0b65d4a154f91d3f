/* Stand-in for user32's FindWindow and NVDA's controller client. Windows are open while STUB_WINDOWS
 * lists them as class/title, separated by ';'; NVDA runs while STUB_NVDA is non-empty. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *FindWindow(const char *ClassName, const char *WindowName) {
	char Wanted[512], Windows[4096];
	const char *Open = getenv("STUB_WINDOWS");
	long Handle = 1;
	snprintf(Wanted, sizeof Wanted, "%s/%s", ClassName, WindowName);
	snprintf(Windows, sizeof Windows, "%s", Open ? Open : "");
	for(char *Entry = strtok(Windows, ";"); Entry; Entry = strtok(NULL, ";"), Handle++) {
		if(!strcmp(Entry, Wanted)) return (void *)Handle;
	}
	return NULL;
}

unsigned int nvdaController_testIfRunning(void) {
	const char *Running = getenv("STUB_NVDA");
	return Running && *Running ? 0 : 1;
}

unsigned int nvdaController_speakText(const char *Text) {
	printf("NVDA: %s\n", Text);
	fflush(stdout);
	return 0;
}

unsigned int nvdaController_cancelSpeech(void) {
	printf("NVDA: stop\n");
	fflush(stdout);
	return 0;
}
