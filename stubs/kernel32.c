/*
 * Stand-in for KERNEL32.DLL under Mono on Linux: only the two INI functions that
 * Module/Win32Api.cs calls, GetPrivateProfileInt and WritePrivateProfileString.
 * src/App.config maps KERNEL32.DLL to this library (libkernel32.so).
 * Build: gcc -shared -fPIC -o libkernel32.so kernel32.c
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_LINE 4096

/* Windows takes a backslash in the path as a folder separator */
static char *unix_path(const char *p_path)
{
    char *path = strdup(p_path), *c;
    for (c = path; *c; c++)
    {
        if (*c == '\\') *c = '/';
    }
    return path;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

/* Reads the file into lines without their line ends; a missing file has none */
static int read_lines(const char *path, char ***p_lines)
{
    char buf[MAX_LINE];
    int n = 0, cap = 16;
    char **lines = malloc(cap * sizeof *lines);
    FILE *f = fopen(path, "r");
    if (f != NULL)
    {
        while (fgets(buf, sizeof buf, f) != NULL)
        {
            buf[strcspn(buf, "\r\n")] = '\0';
            if (n == cap) lines = realloc(lines, (cap *= 2) * sizeof *lines);
            lines[n++] = strdup(buf);
        }
        fclose(f);
    }
    *p_lines = lines;
    return n;
}

static void free_lines(char **lines, int n)
{
    while (n > 0) free(lines[--n]);
    free(lines);
}

/*
 * Returns the line of the key in the section (names without case), or -1.
 * *p_end is the line after the section's last non-blank line, or -1 with no section.
 * *p_value points into buf at the key's value.
 */
static int find_key(char **lines, int n, const char *app, const char *key,
                    int *p_end, char *buf, char **p_value)
{
    int i, in_section = 0;
    *p_end = -1;
    for (i = 0; i < n; i++)
    {
        char *t, *c;
        strcpy(buf, lines[i]);
        t = trim(buf);
        if (*t == '[')
        {
            c = strchr(t, ']');
            if (c != NULL) *c = '\0';
            in_section = (c != NULL && strcasecmp(trim(t + 1), app) == 0);
            if (in_section && *p_end < 0) *p_end = i + 1;
        }
        else if (in_section && *t != '\0')
        {
            *p_end = i + 1;
            c = strchr(t, '=');
            if (c != NULL)
            {
                *c = '\0';
                if (strcasecmp(trim(t), key) == 0)
                {
                    *p_value = trim(c + 1);
                    return i;
                }
            }
        }
    }
    return -1;
}

int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
    char buf[MAX_LINE], *value, **lines, *path = unix_path(file);
    int end, n = read_lines(path, &lines);
    int nRtn = def;
    if (find_key(lines, n, app, key, &end, buf, &value) >= 0)
    {
        nRtn = (int)strtol(value, NULL, 10);
    }
    free_lines(lines, n);
    free(path);
    return nRtn;
}

int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    char buf[MAX_LINE], *old, **lines, *path = unix_path(file);
    int i, end, n = read_lines(path, &lines);
    int k = find_key(lines, n, app, key, &end, buf, &old);
    FILE *f = fopen(path, "w");
    free(path);
    if (f == NULL)
    {
        free_lines(lines, n);
        return 0;
    }
    for (i = 0; i <= n; i++)
    {
        /* a missing key goes after the last line of its section */
        if (k < 0 && i == end) fprintf(f, "%s=%s\r\n", key, value);
        if (i == n) break;
        if (i == k) fprintf(f, "%s=%s\r\n", key, value);
        else        fprintf(f, "%s\r\n", lines[i]);
    }
    /* a missing section goes at the end */
    if (end < 0) fprintf(f, "[%s]\r\n%s=%s\r\n", app, key, value);
    fclose(f);
    free_lines(lines, n);
    return 1;
}
