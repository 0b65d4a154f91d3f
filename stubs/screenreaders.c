/* Stand-in for user32's FindWindow and NVDA's controller client. Windows are open while STUB_WINDOWS
 * lists them as class/title, separated by ';'; NVDA runs while STUB_NVDA is non-empty. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *FindWindow(const char *ClassName, const char *WindowName) {
	const char *Windows = getenv("STUB_WINDOWS");
	size_t ClassLength = strlen(ClassName), NameLength = strlen(WindowName);
	long Handle = 1;
	while(Windows && *Windows) {
		const char *End = strchr(Windows, ';');
		size_t Length = End ? (size_t)(End - Windows) : strlen(Windows);
		if(Length == ClassLength + 1 + NameLength && !strncmp(Windows, ClassName, ClassLength)
			&& Windows[ClassLength] == '/' && !strncmp(Windows + ClassLength + 1, WindowName, NameLength)) {
			return (void *)Handle;
		}
		Handle++;
		Windows = End ? End + 1 : NULL;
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
