/* Stand-in for the module's native functions: native strings, the wide formatter and the allocator that
   Module1 calls. Strings are UTF-16; the length is kept in front of the characters. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <wctype.h>

typedef uint16_t wchar16;
typedef struct { int capacity; int length; } header;

#define HEAD(p) ((header *)(p) - 1)

static wchar16 *alloc_chars(int len)
{
	header *h = malloc(sizeof(header) + ((size_t)len + 1) * sizeof(wchar16));
	if (!h) return NULL;
	h->capacity = h->length = len;
	wchar16 *p = (wchar16 *)(h + 1);
	p[len] = 0;
	return p;
}

static int wlen(const wchar16 *s) { int n = 0; while (s[n]) n++; return n; }

wchar16 *NStrAlloc(const wchar16 *psz, int len)
{
	if (!psz) len = 0;
	else if (len == 0) len = wlen(psz);
	wchar16 *p = alloc_chars(len);
	if (p && len) memcpy(p, psz, (size_t)len * sizeof(wchar16));
	return p;
}

wchar16 *NStrAllocANSI_N(const char *psz, int len)
{
	if (!psz) len = 0;
	else if (len == -1) len = (int)strlen(psz);
	wchar16 *p = alloc_chars(len);
	for (int i = 0; p && i < len; i++) p[i] = (unsigned char)psz[i];
	return p;
}

wchar16 *NStrCopy(const wchar16 *p) { return p ? NStrAlloc(p, HEAD(p)->length) : NULL; }
void NStrFree(wchar16 *p) { if (p) free(HEAD(p)); }
int NStrGetLength(const wchar16 *p) { return p ? HEAD(p)->length : 0; }

wchar16 *NStrLock(wchar16 **slot, int len)
{
	if (len < 0) return NULL;
	if (!*slot || HEAD(*slot)->capacity < len)
	{
		wchar16 *p = alloc_chars(len);
		if (!p) return NULL;
		if (*slot)
		{
			memcpy(p, *slot, ((size_t)HEAD(*slot)->length + 1) * sizeof(wchar16));
			NStrFree(*slot);
		}
		*slot = p;
	}
	return *slot;
}

void NStrUnlock(wchar16 *p) { if (p) HEAD(p)->length = wlen(p); }

int _wcsicmp(const wchar16 *a, const wchar16 *b)
{
	for (;; a++, b++)
	{
		int d = (int)towlower(*a) - (int)towlower(*b);
		if (d || !*a) return d;
	}
}

void *new(size_t size) { return malloc(size); }
void delete(void *p, size_t size) { (void)size; free(p); }
void _cexit(void) { fflush(NULL); }

/* The formatter: args is the Windows x64 list, one 8-byte slot an argument. */
typedef struct { wchar16 *buf; size_t cap, n; } sink;

static void put(sink *s, wchar16 c) { if (s->n < s->cap) s->buf[s->n] = c; s->n++; }

static void pad(sink *s, int count, wchar16 c) { while (count-- > 0) put(s, c); }

static int format(sink *s, const wchar16 *f, const int64_t *args)
{
	while (*f)
	{
		if (*f != '%') { put(s, *f++); continue; }
		f++;
		if (*f == '%') { put(s, *f++); continue; }
		char spec[32] = "%";
		int k = 1, width = -1, prec = -1, left = 0;
		while (*f && *f < 128 && k < 6 && strchr("-+ #0", (int)*f)) { if (*f == '-') left = 1; spec[k++] = (char)*f++; }
		if (*f == '*') { width = (int)*args++; f++; if (width < 0) { left = 1; spec[k++] = '-'; width = -width; } }
		else for (width = 0; *f >= '0' && *f <= '9'; f++) width = width * 10 + (*f - '0');
		if (*f == '.')
		{
			f++;
			if (*f == '*') { prec = (int)*args++; f++; }
			else for (prec = 0; *f >= '0' && *f <= '9'; f++) prec = prec * 10 + (*f - '0');
		}
		int size = 0;
		if (*f == 'h') { size = 'h'; f++; }
		else if (*f == 'l') { size = 'l'; f++; if (*f == 'l') { size = 'L'; f++; } }
		else if (f[0] == 'I' && f[1] == '6' && f[2] == '4') { size = 'L'; f += 3; }
		wchar16 conv = *f++;
		if (width > 0) k += sprintf(spec + k, "%d", width);
		if (prec >= 0) k += sprintf(spec + k, ".%d", prec);
		char text[512];
		int64_t v = *args;
		switch (conv)
		{
		case 's':
		case 'c':
		{
			const wchar16 *str = (const wchar16 *)(intptr_t)v;
			wchar16 ch = (wchar16)v;
			int len = 1;
			if (conv == 'c') str = &ch;
			else if (!str) str = u"(null)";
			if (conv == 's') for (len = 0; str[len] && (prec < 0 || len < prec); len++);
			args++;
			if (!left) pad(s, width - len, ' ');
			for (int i = 0; i < len; i++) put(s, str[i]);
			if (left) pad(s, width - len, ' ');
			continue;
		}
		case 'd': case 'i':
			v = size == 'L' ? v : size == 'h' ? (int64_t)(short)v : (int64_t)(int)v;
			strcpy(spec + k, "lld");
			break;
		case 'u': case 'x': case 'X': case 'o':
			v = size == 'L' ? v : size == 'h' ? (int64_t)(uint16_t)v : (int64_t)(uint32_t)v;
			spec[k++] = 'l'; spec[k++] = 'l'; spec[k++] = (char)conv; spec[k] = 0;
			break;
		case 'f': case 'e': case 'E': case 'g': case 'G':
		{
			double d;
			memcpy(&d, args, sizeof d);
			spec[k++] = (char)conv; spec[k] = 0;
			args++;
			int n = snprintf(text, sizeof text, spec, d);
			for (int i = 0; i < n && i < (int)sizeof text - 1; i++) put(s, (unsigned char)text[i]);
			continue;
		}
		case 'p':
			strcpy(spec, "%016llX");
			break;
		default:
			return -1;
		}
		args++;
		int n = snprintf(text, sizeof text, spec, (long long)v);
		for (int i = 0; i < n && i < (int)sizeof text - 1; i++) put(s, (unsigned char)text[i]);
	}
	return 0;
}

int _vscwprintf(const wchar16 *fmt, const int64_t *args)
{
	sink s = { NULL, 0, 0 };
	return format(&s, fmt, args) < 0 ? -1 : (int)s.n;
}

int _vsnwprintf(wchar16 *buf, size_t count, const wchar16 *fmt, const int64_t *args)
{
	sink s = { buf, count, 0 };
	if (format(&s, fmt, args) < 0 || s.n > count) return -1;
	if (s.n < count) buf[s.n] = 0;
	return (int)s.n;
}
