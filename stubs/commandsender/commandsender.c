/*
 * Plain stand-in for commandsender.dll, the device's settings channel, which can't be had.
 * SetApSetting takes a request of the form "ssid=<1 to 32 characters>&password=<0 to 64
 * characters>", records the address and the request as the device's stored setting by appending
 * a line "<address> <request>" to commandsender-settings.txt in the temp folder (TMPDIR or /tmp;
 * on Windows TMP or TEMP), and returns 0.
 * Any other request gets a non-zero code and is not recorded. It opens no connection.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifdef _WIN32
#define CS_EXPORT __declspec(dllexport)
#define CS_CALL __stdcall
#else
#define CS_EXPORT
#define CS_CALL
#endif

#define CS_BAD_REQUEST 1
#define CS_NOT_STORED 2

static const char *temp_folder(void)
{
#ifdef _WIN32
    const char *names[] = { "TMP", "TEMP" };
#else
    const char *names[] = { "TMPDIR" };
#endif
    size_t i;
    for (i = 0; i < sizeof names / sizeof names[0]; i++) {
        const char *value = getenv(names[i]);
        if (value != NULL && value[0] != '\0')
            return value;
    }
    return "/tmp";
}

CS_EXPORT int CS_CALL SetApSetting(const char *ipaddress, const char *request_data)
{
    const char *ssid, *password;
    char path[4096];
    FILE *record;

    if (ipaddress == NULL || request_data == NULL || strncmp(request_data, "ssid=", 5) != 0)
        return CS_BAD_REQUEST;
    ssid = request_data + 5;
    password = strstr(ssid, "&password=");
    if (password == NULL || password == ssid || password - ssid > 32 || strlen(password + 10) > 64)
        return CS_BAD_REQUEST;

    snprintf(path, sizeof path, "%s/commandsender-settings.txt", temp_folder());
    record = fopen(path, "a");
    if (record == NULL)
        return CS_NOT_STORED;
    fprintf(record, "%s %s\n", ipaddress, request_data);
    return fclose(record) == 0 ? 0 : CS_NOT_STORED;
}
