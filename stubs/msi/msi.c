/* Stand-in for msi.dll (Windows Installer): the entry points MsmInstallerFunctionality calls.
   A database file here is plain text: its tables one after another in .idt form (column names,
   column types, table name with key columns, then one tab-separated line per row), a blank line
   between tables. Strings are UTF-8 (the "A" entry points). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

enum { NOERR = 0, INVALID_HANDLE = 6, OPEN_FAILED = 110, BAD_PATHNAME = 161, FUNCTION_FAILED = 1627, INVALID_TABLE = 1628 };

typedef struct { char *hdr[3]; int keys, n; char **rows; } Table;
typedef struct { char *path; int persist, n; Table *t; } Db;
static Db *dbs[64];

static Db *get(uintptr_t h) { return h > 0 && h <= 64 ? dbs[h - 1] : NULL; }

static char *path2(const char *dir, const char *file)
{
	char *p = malloc(strlen(dir) + strlen(file) + 2), *c;
	sprintf(p, "%s%s%s", dir, *dir ? "/" : "", file);
	for (c = p; *c; c++) if (*c == '\\') *c = '/';
	return p;
}

/* next line without CR/LF, NULL at end of file */
static char *readline(FILE *f)
{
	size_t n = 0; ssize_t r; char *s = NULL;
	if ((r = getline(&s, &n, f)) < 0) { free(s); return NULL; }
	while (r > 0 && (s[r - 1] == '\n' || s[r - 1] == '\r')) s[--r] = 0;
	return s;
}

/* length of the first k tab-separated fields of a row (its key) */
static size_t keylen(const char *row, int k)
{
	const char *c = row;
	for (; *c; c++) if (*c == '\t' && --k == 0) break;
	return c - row;
}

static Table *find(Db *d, const char *name)
{
	for (int i = 0; i < d->n; i++)
		if (keylen(d->t[i].hdr[2], 1) == strlen(name) && !strncmp(d->t[i].hdr[2], name, strlen(name))) return &d->t[i];
	return NULL;
}

/* reads one table from f into d (merging rows by key into an existing one); 0 at end of file */
static int readtable(Db *d, FILE *f)
{
	char *h[3], *row; int i;
	do { h[0] = readline(f); } while (h[0] && !*h[0] && (free(h[0]), 1));
	if (!h[0]) return 0;
	for (i = 1; i < 3; i++) if (!(h[i] = readline(f)) || !*h[i]) return -1;
	size_t nl = keylen(h[2], 1);
	char *name = strndup(h[2], nl);
	Table *t = find(d, name);
	free(name);
	if (!t) {
		d->t = realloc(d->t, ++d->n * sizeof(Table));
		t = &d->t[d->n - 1];
		memset(t, 0, sizeof(Table));
	} else for (i = 0; i < 3; i++) free(t->hdr[i]);
	for (i = 0; i < 3; i++) t->hdr[i] = h[i];
	t->keys = 0;
	for (char *c = h[2]; *c; c++) t->keys += *c == '\t';
	if (!t->keys) t->keys = 1;
	while ((row = readline(f)) && *row) {
		size_t kl = keylen(row, t->keys);
		for (i = 0; i < t->n; i++)
			if (keylen(t->rows[i], t->keys) == kl && !strncmp(t->rows[i], row, kl)) break;
		if (i == t->n) t->rows = realloc(t->rows, ++t->n * sizeof(char *));
		else free(t->rows[i]);
		t->rows[i] = row;
	}
	free(row);
	return 1;
}

static void writetable(Table *t, FILE *f)
{
	for (int i = 0; i < 3; i++) fprintf(f, "%s\r\n", t->hdr[i]);
	for (int i = 0; i < t->n; i++) fprintf(f, "%s\r\n", t->rows[i]);
}

unsigned MsiOpenDatabaseA(const char *path, intptr_t persist, uintptr_t *h)
{
	int slot = 0, r = 1;
	while (slot < 64 && dbs[slot]) slot++;
	if (slot == 64) return OPEN_FAILED;
	Db *d = calloc(1, sizeof(Db));
	d->path = path2("", path);
	d->persist = (int)persist;
	if (d->persist < 3) {
		FILE *f = fopen(d->path, "r");
		if (!f) { free(d->path); free(d); return OPEN_FAILED; }
		while ((r = readtable(d, f)) > 0);
		fclose(f);
		if (r < 0) { free(d->path); free(d); return OPEN_FAILED; }
	}
	dbs[slot] = d;
	*h = slot + 1;
	return NOERR;
}

unsigned MsiDatabaseExportA(uintptr_t h, const char *table, const char *folder, const char *file)
{
	Db *d = get(h); Table *t; FILE *f; char *p;
	if (!d) return INVALID_HANDLE;
	if (!(t = find(d, table))) return INVALID_TABLE;
	p = path2(folder, file);
	f = fopen(p, "w");
	free(p);
	if (!f) return BAD_PATHNAME;
	writetable(t, f);
	fclose(f);
	return NOERR;
}

unsigned MsiDatabaseImportA(uintptr_t h, const char *folder, const char *file)
{
	Db *d = get(h); FILE *f; char *p; int r;
	if (!d) return INVALID_HANDLE;
	p = path2(folder, file);
	f = fopen(p, "r");
	free(p);
	if (!f) return BAD_PATHNAME;
	r = readtable(d, f);
	fclose(f);
	return r > 0 ? NOERR : FUNCTION_FAILED;
}

unsigned MsiDatabaseCommit(uintptr_t h)
{
	Db *d = get(h); FILE *f;
	if (!d) return INVALID_HANDLE;
	if (!d->persist) return NOERR;
	if (!(f = fopen(d->path, "w"))) return FUNCTION_FAILED;
	for (int i = 0; i < d->n; i++) { if (i) fputs("\r\n", f); writetable(&d->t[i], f); }
	fclose(f);
	return NOERR;
}

unsigned MsiCloseHandle(uintptr_t h)
{
	Db *d = get(h);
	if (!d) return INVALID_HANDLE;
	for (int i = 0; i < d->n; i++) {
		for (int j = 0; j < 3; j++) free(d->t[i].hdr[j]);
		for (int j = 0; j < d->t[i].n; j++) free(d->t[i].rows[j]);
		free(d->t[i].rows);
	}
	free(d->t); free(d->path); free(d);
	dbs[h - 1] = NULL;
	return NOERR;
}
