/* Stand-in for the Windows kernel32 functions the project calls through DllImport
   (ini files and the MSIX package query), for running under Mono on Linux.
   Strings arrive as UTF-8 (CharSet.Ansi); the package query answers "no package". */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define APPMODEL_ERROR_NO_PACKAGE 15700

int GetCurrentPackageFullName(int *length, void *name) { (void)name; if (length) *length = 0; return APPMODEL_ERROR_NO_PACKAGE; }

static char *trim(char *s) {
  while (isspace((unsigned char)*s)) s++;
  char *e = s + strlen(s);
  while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
  return s;
}

/* the section name of a "[name]" line, or NULL */
static char *section_of(char *line) {
  char *t = trim(line);
  if (*t != '[') return NULL;
  char *e = strchr(t, ']');
  if (!e) return NULL;
  *e = 0;
  return trim(t + 1);
}

static int copy_out(char *dst, int size, const char *src) {
  if (size <= 0) return 0;
  int n = (int)strlen(src);
  if (n > size - 1) n = size - 1;
  memcpy(dst, src, n);
  dst[n] = 0;
  return n;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *buf, int size, const char *file) {
  FILE *f = file ? fopen(file, "r") : NULL;
  char line[4096];
  int in = 0;
  if (f) {
    while (fgets(line, sizeof line, f)) {
      char copy[4096];
      strcpy(copy, line);
      char *sec = section_of(copy);
      if (sec) { in = strcasecmp(sec, app) == 0; continue; }
      if (!in) continue;
      char *eq = strchr(line, '=');
      if (!eq) continue;
      *eq = 0;
      if (strcasecmp(trim(line), key) == 0) {
        fclose(f);
        return copy_out(buf, size, trim(eq + 1));
      }
    }
    fclose(f);
  }
  return copy_out(buf, size, def ? def : "");
}

int GetPrivateProfileSection(const char *app, char *buf, int size, const char *file) {
  FILE *f = file ? fopen(file, "r") : NULL;
  char line[4096];
  int in = 0, n = 0;
  if (size < 2) return 0;
  if (f) {
    while (fgets(line, sizeof line, f)) {
      char copy[4096];
      strcpy(copy, line);
      char *sec = section_of(copy);
      if (sec) { in = strcasecmp(sec, app) == 0; continue; }
      char *t = trim(line);
      if (!in || !*t || *t == ';') continue;
      int len = (int)strlen(t);
      if (n + len + 2 > size) break;
      memcpy(buf + n, t, len + 1);
      n += len + 1;
    }
    fclose(f);
  }
  buf[n] = 0;
  if (n == 0) buf[1] = 0;
  return n;
}

/* rewrites the file: sets key=value in [app], a NULL value removes the key, a NULL key the section */
int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file) {
  if (!file || !app) return 0;
  FILE *f = fopen(file, "r");
  size_t cap = 4096, len = 0;
  char *out = malloc(cap);
  char line[4096];
  int in = 0, found_sec = 0, done = 0;
#define EMIT(s) do { size_t l_ = strlen(s); while (len + l_ + 1 > cap) out = realloc(out, cap *= 2); memcpy(out + len, s, l_); len += l_; } while (0)
  if (f) {
    while (fgets(line, sizeof line, f)) {
      char copy[4096];
      strcpy(copy, line);
      char *sec = section_of(copy);
      if (sec) {
        if (in && !done && key && value) { EMIT(key); EMIT("="); EMIT(value); EMIT("\n"); done = 1; }
        in = strcasecmp(sec, app) == 0;
        if (in) found_sec = 1;
        if (in && !key) continue;
        EMIT(line);
        continue;
      }
      if (in) {
        if (!key) continue;
        char *eq = strchr(copy, '=');
        if (eq) {
          *eq = 0;
          if (strcasecmp(trim(copy), key) == 0) {
            if (value && !done) { EMIT(key); EMIT("="); EMIT(value); EMIT("\n"); done = 1; }
            continue;
          }
        }
      }
      EMIT(line);
    }
    fclose(f);
  }
  if (!done && key && value) {
    if (!found_sec) { if (len && out[len - 1] != '\n') EMIT("\n"); EMIT("["); EMIT(app); EMIT("]\n"); }
    EMIT(key); EMIT("="); EMIT(value); EMIT("\n");
  }
  f = fopen(file, "w");
  if (!f) { free(out); return 0; }
  fwrite(out, 1, len, f);
  fclose(f);
  free(out);
  return 1;
}
