/*
 * Stand-in for the two INI functions of Windows' kernel32 that Ini.IniFile (002) and the plug-in
 * call through [DllImport("kernel32")]: GetPrivateProfileString and WritePrivateProfileString,
 * over a real INI file. Mono on Linux loads it as libkernel32.so from the application folder.
 * Backslashes in the file path are read as '/'; section and key names compare case-insensitively.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define MAX_LINES 4096
#define LINE_LEN 4096

static void unix_path(const char *in, char *out, size_t n)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < n; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Reads the file into lines; returns the count, or -1 when it can't be opened. */
static int read_lines(const char *file, char lines[][LINE_LEN])
{
    char path[LINE_LEN];
    FILE *f;
    int n = 0;
    unix_path(file, path, sizeof path);
    f = fopen(path, "r");
    if (!f) return -1;
    while (n < MAX_LINES && fgets(lines[n], LINE_LEN, f)) {
        lines[n][strcspn(lines[n], "\r\n")] = 0;
        n++;
    }
    fclose(f);
    return n;
}

/* Is this line "[section]"? When name is given, does it match? */
static int is_section(const char *line, const char *name)
{
    char buf[LINE_LEN], *s;
    strncpy(buf, line, LINE_LEN - 1);
    buf[LINE_LEN - 1] = 0;
    s = trim(buf);
    if (*s != '[') return 0;
    s++;
    s[strcspn(s, "]")] = 0;
    return name == NULL || strcasecmp(trim(s), name) == 0;
}

/* Does this line set the key? On success *value points at the value inside buf. */
static int is_key(const char *line, const char *key, char *buf, char **value)
{
    char *eq, *s;
    strncpy(buf, line, LINE_LEN - 1);
    buf[LINE_LEN - 1] = 0;
    s = trim(buf);
    if (*s == ';' || *s == '#' || *s == '[') return 0;
    eq = strchr(s, '=');
    if (!eq) return 0;
    *eq = 0;
    if (strcasecmp(trim(s), key) != 0) return 0;
    *value = trim(eq + 1);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    static char lines[MAX_LINES][LINE_LEN];
    char buf[LINE_LEN], *value = NULL;
    const char *found = def ? def : "";
    int n, i, in = 0;
    if (size <= 0) return 0;
    n = read_lines(file, lines);
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], NULL)) { in = is_section(lines[i], section); continue; }
        if (in && is_key(lines[i], key, buf, &value)) { found = value; break; }
    }
    strncpy(ret, found, size - 1);
    ret[size - 1] = 0;
    return (int)strlen(ret);
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    static char lines[MAX_LINES][LINE_LEN];
    char path[LINE_LEN], buf[LINE_LEN], *value;
    int n, i, in = 0, sec = -1, end = -1, at = -1;
    FILE *f;
    if (!section) return 0;
    n = read_lines(file, lines);
    if (n < 0) n = 0;
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], NULL)) {
            if (in) end = i;
            in = is_section(lines[i], section);
            if (in) sec = i;
            continue;
        }
        if (in && key && at < 0 && is_key(lines[i], key, buf, &value)) at = i;
    }
    if (sec >= 0 && end < 0) end = n;
    unix_path(file, path, sizeof path);
    f = fopen(path, "w");
    if (!f) return 0;
    for (i = 0; i < n; i++) {
        if (!key && sec >= 0 && i >= sec && i < end) continue;      /* drop the whole section */
        if (i == at) {
            if (val) fprintf(f, "%s=%s\n", key, val);                  /* replace, or drop when val is NULL */
            continue;
        }
        if (key && val && at < 0 && i == end && sec >= 0) { fprintf(f, "%s=%s\n", key, val); at = -2; }
        fprintf(f, "%s\n", lines[i]);
    }
    if (key && val && at == -1) {
        if (sec < 0) fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, val);
    }
    fclose(f);
    return 1;
}
