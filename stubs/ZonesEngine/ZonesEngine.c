/* ZonesEngine.c: the stand-in for the native cartridge engine ZonesEngine.dll (stubs/ZonesEngine), built as
 * libZonesEngine.so over Debian's Lua 5.1. It is not the real engine. It exports only what the Player, the
 * builder's emulator and the builder's LuaFunctions call through ZonesEngineDll.cs: it reads .gwc cartridges
 * (header and media records), runs the cartridge's Lua chunk (object 0) with the module Wherigo.lua embedded
 * below, answers object queries from the Lua objects, runs the cartridge's handlers for commands, inputs,
 * message boxes, zones and timers, raises the registered callbacks synchronously on the calling thread, keeps
 * .gws sync files of its own format, and gives the builder a plain Lua environment (the Lua* calls). */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <lua.h>
#include <lauxlib.h>
#include <lualib.h>

__asm__(".section .rodata\n.global wherigo_lua\n.hidden wherigo_lua\nwherigo_lua:\n.incbin \"Wherigo.lua\"\n"
	".byte 0\n.previous\n");
extern const char wherigo_lua[];

typedef int (*CallbackFn)(int event, void *param);
typedef struct { double Latitude, Longitude, Altitude; } ZonePoint;
typedef struct {
	int64_t PlayerId; ZonePoint StartingLocation; int tmCreated[9]; short MediaRecordIdx, IconRecordIdx;
	int Activity; const char *text[10]; /* PlayerName, CartridgeName, ... TargetDevice, ActivityName */
} CartridgeHeader;
typedef struct { ZonePoint SyncLocation; int tmCartDate[9], tmSyncDate[9]; const char *text[5]; } SyncFileHeader;
typedef struct { char *buf; long len; int count; const char *table; int64_t created; CartridgeHeader h; } Gwc;

static CallbackFn callbacks[15];
static lua_State *L, *LB; /* the open cartridge; the builder's environment */
static Gwc quick, opened;
static char lasterror[2048] = "no error", deviceId[256], syncFile[4096], *syncBuf;
static const char *cur, *end;
static int bad;

static int fail(const char *fmt, ...)
{
	va_list a;
	va_start(a, fmt);
	vsnprintf(lasterror, sizeof lasterror, fmt, a);
	va_end(a);
	return 0;
}
static int luafail(lua_State *s)
{
	fail("%s", lua_tostring(s, -1));
	lua_pop(s, 1);
	return 0;
}
static void fire(int event, void *param)
{
	if (callbacks[event]) callbacks[event](event, param);
}
static void totm(int64_t t, int *tm, int local)
{
	time_t x = (time_t)t;
	struct tm v;
	if (local) localtime_r(&x, &v); else gmtime_r(&x, &v);
	int f[9] = { v.tm_sec, v.tm_min, v.tm_hour, v.tm_mday, v.tm_mon, v.tm_year, v.tm_wday, v.tm_yday, v.tm_isdst };
	memcpy(tm, f, sizeof f);
}
/* LogMessageEvent: what the engine did, at a level (0 Debug, 1 Cartridge, 2 Info, 3 Warning, 4 Error) not below
 * the one SetLoggingLevel asked for. */
static int loglevel;
static void logmsg(int level, const char *source, const char *fmt, ...)
{
	struct { int level, tm[9]; const char *source, *raw, *formatted; } m = { level };
	char raw[2048], formatted[2200];
	va_list a;
	if (level < loglevel) return;
	va_start(a, fmt);
	vsnprintf(raw, sizeof raw, fmt, a);
	va_end(a);
	totm(time(NULL), m.tm, 1);
	snprintf(formatted, sizeof formatted, "%02d:%02d:%02d %s: %s", m.tm[2], m.tm[1], m.tm[0], source, raw);
	m.source = source, m.raw = raw, m.formatted = formatted;
	fire(13, &m);
}

/* Reading a file: cur walks the buffer up to end; a read past end sets bad. */
static char *readfile(const char *file, long *len)
{
	FILE *f = fopen(file, "rb");
	char *buf;
	if (!f) return fail("Cannot open %s", file), NULL;
	fseek(f, 0, SEEK_END);
	*len = ftell(f);
	fseek(f, 0, SEEK_SET);
	buf = malloc(*len + 1);
	if (fread(buf, 1, *len, f) != (size_t)*len) *len = 0;
	buf[*len] = 0;
	fclose(f);
	return buf;
}
static const char *take(long n)
{
	static const char zero[8];
	const char *p = cur;
	if (bad || n < 0 || end - cur < n) return bad = 1, zero;
	cur += n;
	return p;
}
static int64_t number(int size)
{
	int64_t v = 0;
	memcpy(&v, take(size), size);
	return size == 2 ? (int16_t)v : size == 4 ? (int32_t)v : v;
}
static double real(void)
{
	double v;
	memcpy(&v, take(8), 8);
	return v;
}
static const char *str(void)
{
	const char *p = cur, *z = bad ? NULL : memchr(cur, 0, end - cur);
	if (!z) return bad = 1, "";
	cur = z + 1;
	return p;
}

/* The .gwc: signature, object table (id, offset), header; object 0 the Lua chunk, the others media records. */
static int readgwc(const char *file, Gwc *g)
{
	static const char *activities[] = { "TourGuide", "Puzzle", "Fiction", "Geocache" };
	CartridgeHeader *h = &g->h;
	int i, cart;
	free(g->buf);
	memset(g, 0, sizeof *g);
	if (!(g->buf = readfile(file, &g->len))) return 0;
	cur = g->buf, end = g->buf + g->len, bad = 0;
	cart = !memcmp(take(7), "\x02\x0a" "CART", 7);
	g->count = (uint16_t)number(2);
	g->table = take(6L * g->count);
	number(4);
	h->StartingLocation.Latitude = real();
	h->StartingLocation.Longitude = real();
	h->StartingLocation.Altitude = real();
	totm(g->created = number(8), h->tmCreated, 0);
	h->MediaRecordIdx = number(2);
	h->IconRecordIdx = number(2);
	h->text[9] = str();
	h->text[0] = str();
	h->PlayerId = number(8);
	for (i = 1; i < 9; i++) h->text[i] = str();
	for (i = 0; i < 4; i++) if (!strcmp(h->text[9], activities[i])) h->Activity = i + 1;
	if (cart && !bad) return 1;
	free(g->buf);
	memset(g, 0, sizeof *g);
	return fail(cart ? "%s is a damaged cartridge file" : "%s is not a cartridge file", file);
}
/* Object id of g: its data and size; for a media record also its type. NULL when there is none. */
static const char *object(Gwc *g, int id, int *type, int *size)
{
	int i;
	for (i = 0; g->buf && i < g->count; i++) {
		cur = g->table + 6 * i, end = g->buf + g->len, bad = 0;
		if (number(2) != id) continue;
		cur = g->buf + number(4);
		if (bad || cur < g->buf || cur > end) return NULL;
		if (id > 0 && !*take(1)) return NULL;
		if (id > 0) *type = number(4);
		*size = number(4);
		const char *d = take(*size);
		return bad ? NULL : d;
	}
	return NULL;
}

/* Packs the Lua values from stack index i on into a C struct laid out as layout says (x86-64): d double,
 * q int64, s char*, i int (booleans 0/1), h short, c char[41]. Returns the struct's size. */
static size_t pack(lua_State *s, const char *layout, int i, char *b)
{
	size_t o = 0, a, m = 1;
	const char *t;
	for (; *layout; layout++, i++) {
		a = strchr("dqs", *layout) ? 8 : *layout == 'i' ? 4 : *layout == 'h' ? 2 : 1;
		o = (o + a - 1) / a * a;
		m = a > m ? a : m;
		switch (*layout) {
		case 'd': *(double *)(b + o) = lua_tonumber(s, i); break;
		case 'q': *(int64_t *)(b + o) = (int64_t)lua_tonumber(s, i); break;
		case 's': *(const char **)(b + o) = lua_tostring(s, i); break;
		case 'i': *(int *)(b + o) = lua_isboolean(s, i) ? lua_toboolean(s, i) : (int)lua_tointeger(s, i); break;
		case 'h': *(short *)(b + o) = (short)lua_tointeger(s, i); break;
		case 'c': t = lua_tostring(s, i); strncpy(b + o, t ? t : "", 40); a = 41; break;
		}
		o += a;
	}
	return (o + m - 1) / m * m;
}
/* Wherigo.lua's host.raise(event, layout, ...): raises the registered callback with the packed values;
 * ZoneStateChanged (5) takes a list of zones, each {closest lat, lon, alt, distance, bearing, visible,
 * show objects, name, state, index}. */
static int hostraise(lua_State *s)
{
	union { double align; char b[64]; } p = { 0 };
	int event = luaL_checkint(s, 1), n, i, j;
	if (event != 5) {
		pack(s, luaL_checkstring(s, 2), 3, p.b);
		fire(event, p.b);
		return 0;
	}
	n = lua_objlen(s, 2);
	char *zones = calloc(n + 1, 64);
	lua_checkstack(s, 11 * n + 20);
	for (i = 0; i < n; i++) {
		lua_rawgeti(s, 2, i + 1);
		for (j = 1; j <= 10; j++) lua_rawgeti(s, -j, j);
		pack(s, "dddddiisih", lua_gettop(s) - 9, zones + 64 * i);
	}
	struct { int cZones; char *aZones; } param = { n, zones };
	fire(5, &param);
	free(zones);
	return 0;
}
static int now(lua_State *s)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	lua_pushnumber(s, t.tv_sec + t.tv_nsec / 1e9);
	return 1;
}
/* print: the cartridge's output goes to DebugLuaOutput. */
static int print(lua_State *s)
{
	int n = lua_gettop(s), i;
	for (i = 1; i <= n; i++) {
		if (i > 1) lua_pushliteral(s, "\t");
		lua_getglobal(s, "tostring");
		lua_pushvalue(s, i);
		lua_call(s, 1, 1);
	}
	lua_concat(s, n ? 2 * n - 1 : 0);
	const char *text = lua_tostring(s, -1);
	fire(12, &text);
	logmsg(1, "Cartridge", "%s", text);
	return 0;
}
static int loadwherigo(lua_State *s)
{
	if (luaL_loadbuffer(s, wherigo_lua, strlen(wherigo_lua), "=Wherigo")) return lua_error(s);
	lua_newtable(s);
	lua_pushcfunction(s, hostraise);
	lua_setfield(s, -2, "raise");
	lua_pushcfunction(s, now);
	lua_setfield(s, -2, "now");
	lua_call(s, 1, 1);
	return 1;
}
static lua_State *newstate(void)
{
	lua_State *s = luaL_newstate();
	luaL_openlibs(s);
	lua_getglobal(s, "package");
	lua_getfield(s, -1, "preload");
	lua_pushcfunction(s, loadwherigo);
	lua_setfield(s, -2, "Wherigo");
	lua_pop(s, 2);
	lua_register(s, "print", print);
	return s;
}

/* Calls Wherigo.<fn> of the open cartridge with the arguments fmt names (i int, d double, s string, "" as
 * nil); its results stay on the stack. FALSE with the error text when it fails. */
static int vcall(const char *fn, const char *fmt, va_list a)
{
	int n = 0;
	const char *t;
	if (!L) return fail("No cartridge is open");
	lua_getglobal(L, "Wherigo");
	lua_getfield(L, -1, fn);
	lua_remove(L, -2);
	for (; *fmt; fmt++, n++) {
		if (*fmt == 'i') lua_pushinteger(L, va_arg(a, int));
		else if (*fmt == 'd') lua_pushnumber(L, va_arg(a, double));
		else if ((t = va_arg(a, const char *)) && *t) lua_pushstring(L, t);
		else lua_pushnil(L);
	}
	return lua_pcall(L, n, LUA_MULTRET, 0) ? luafail(L) : 1;
}
static int wcall(const char *fn, const char *fmt, ...)
{
	va_list a;
	va_start(a, fmt);
	int ok = vcall(fn, fmt, a);
	va_end(a);
	return ok;
}
/* A play call: runs the cartridge's handlers, raises EngineErrorEvent when they fail, then the changes. The
 * result is FALSE on failure or when the helper answers false. */
static int play(const char *fn, const char *fmt, ...)
{
	va_list a;
	int top = L ? lua_gettop(L) : 0, ok;
	va_start(a, fmt);
	ok = vcall(fn, fmt, a);
	va_end(a);
	if (!L) return 0;
	if (!ok) {
		struct { int source; const char *message; } e = { 2, lasterror };
		logmsg(4, "Engine", "%s", lasterror);
		fire(11, &e);
	}
	ok = ok && (lua_gettop(L) == top || lua_toboolean(L, top + 1));
	lua_settop(L, top);
	if (wcall("_Sync", "")) lua_settop(L, top);
	return ok;
}
/* Getters: a text (bytes with the NUL, at least 1), a list of object indexes, a struct packed from results. */
static int text(const char *t, char *buf, int size)
{
	int n = strlen(t) + 1;
	if (buf && size > 0) {
		strncpy(buf, t, size);
		buf[size - 1] = 0;
	}
	return n;
}
static int objtext(const char *fmt, int i, const char *field, int c, char *buf, int size)
{
	int top = L ? lua_gettop(L) : 0;
	int n = text(wcall("_Text", fmt, i, field, c) ? lua_tostring(L, -1) : "", buf, size);
	if (L) lua_settop(L, top);
	return n;
}
static int idxlist(const char *fn, const char *fmt, int a1, int a2, short *arr, int len)
{
	int top = L ? lua_gettop(L) : 0, n = 0, i;
	if (wcall(fn, fmt, a1, a2) && lua_istable(L, -1)) {
		n = lua_objlen(L, -1);
		for (i = 0; arr && i < n && i < len; i++) {
			lua_rawgeti(L, -1, i + 1);
			arr[i] = lua_tointeger(L, -1);
			lua_pop(L, 1);
		}
	}
	if (L) lua_settop(L, top);
	return n;
}
static int details(const char *fn, int a1, int a2, const char *layout, void *out)
{
	int top = L ? lua_gettop(L) : 0, ok = out && wcall(fn, "ii", a1, a2);
	if (ok) pack(L, layout, top + 1, out);
	if (L) lua_settop(L, top);
	return ok;
}
/* Writes the keys (or the values) of the table at the top of s into buf, each ending in NUL; returns the
 * bytes they need and sets *count. */
static int join(lua_State *s, int keys, char *buf, int size, int *count)
{
	int n = 0;
	size_t l;
	const char *p;
	*count = 0;
	lua_pushnil(s);
	while (lua_next(s, -2)) {
		lua_pushvalue(s, keys ? -2 : -1);
		if ((p = lua_tolstring(s, -1, &l))) {
			if (buf && n + (int)l < size) memcpy(buf + n, p, l + 1);
			n += l + 1;
			++*count;
		}
		lua_pop(s, 2);
	}
	return n;
}

/* Life cycle, errors, callbacks */
void GetEngineVersion(uint8_t *major, uint8_t *minor)
{
	*major = 1;
	*minor = 0;
}
int InitializeEngine(const char *szDeviceId, const char *szLogFolder)
{
	snprintf(deviceId, sizeof deviceId, "%s", szDeviceId ? szDeviceId : "");
	return 1;
}
void CloseCartridgeFile(void)
{
	if (L) lua_close(L);
	L = NULL;
	free(opened.buf);
	memset(&opened, 0, sizeof opened);
}
void FinalizeEngine(void)
{
	CloseCartridgeFile();
	if (LB) lua_close(LB);
	LB = NULL;
}
const char *GetLastZonesError(void) { return lasterror; }
void SetLoggingLevel(int level) { loglevel = level; }
int RegisterCallback(int event, CallbackFn fn)
{
	if (event < 1 || event > 14) return 0;
	callbacks[event] = fn;
	return 1;
}
int DeregisterCallback(int event)
{
	if (event < 1 || event > 14) return 0;
	callbacks[event] = NULL;
	return 1;
}

/* Cartridge files */
int QuickCartridgeRead(const char *file, CartridgeHeader *h)
{
	if (!readgwc(file, &quick)) return 0;
	*h = quick.h;
	return 1;
}
int OpenCartridgeFile(const char *file, const char *syncFolder, int checkHash)
{
	int type, size;
	const char *chunk, *base, *dot;
	CloseCartridgeFile();
	if (!readgwc(file, &opened)) return 0;
	if (!(chunk = object(&opened, 0, &type, &size))) return CloseCartridgeFile(), fail("%s holds no Lua chunk", file);
	L = newstate();
	if (luaL_loadbuffer(L, chunk, size, "=cartridge") || lua_pcall(L, 0, 0, 0)) return luafail(L), CloseCartridgeFile(), 0;
	if (!wcall("_Index", "")) return CloseCartridgeFile(), 0;
	base = strrchr(file, '/') ? strrchr(file, '/') + 1 : file;
	dot = strrchr(base, '.') ? strrchr(base, '.') : base + strlen(base);
	syncFile[0] = 0;
	if (syncFolder && *syncFolder) snprintf(syncFile, sizeof syncFile, "%s/%.*s.gws", syncFolder, (int)(dot - base), base);
	logmsg(2, "Engine", "Opened cartridge %s", opened.h.text[1]);
	return 1;
}
int GetCartridgeHeader(CartridgeHeader *h)
{
	if (!L) return fail("No cartridge is open");
	*h = opened.h;
	return 1;
}
int GetZMediaData(short idx, short number, int *type, char *buf, int size)
{
	int t = 0, n = 0;
	const char *d = idx > 0 ? object(&opened, idx, &t, &n) : NULL;
	if (type) *type = d ? t : 0;
	if (!d) return 0;
	if (buf) memcpy(buf, d, n < size ? n : size);
	return n;
}
short GetZMediaTypes(short idx, int *types, short count)
{
	int t = 0, n;
	if (idx <= 0 || !object(&opened, idx, &t, &n)) return 0;
	if (types && count > 0) types[0] = t;
	return 1;
}
int GetZMediaAltText(short idx, char *buf, int size) { return objtext("is", idx, "AltText", 0, buf, size); }

/* Sync files (.gws, the stand-in's own format): a signature, NUL-terminated cartridge name, player name, target
 * device, device id, description and "created synced latitude longitude altitude", then the Lua that puts the
 * objects' state back. An empty file name names the open cartridge's sync file. */
int CreateSyncFile(const char *description)
{
	int top = L ? lua_gettop(L) : 0, ok;
	FILE *f;
	if (L && !*syncFile) return fail("No sync folder");
	if (!wcall("_Save", "")) return 0;
	if ((ok = (f = fopen(syncFile, "wb")) != NULL)) {
		const char **t = opened.h.text;
		fprintf(f, "ZonesEngine sync%c%s%c%s%c%s%c%s%c%s%c%lld %lld %.17g %.17g %.17g%c%s", 0, t[1], 0, t[0], 0, t[8], 0,
			deviceId, 0, description ? description : "", 0, (long long)opened.created, (long long)time(NULL),
			lua_tonumber(L, top + 2), lua_tonumber(L, top + 3), lua_tonumber(L, top + 4), 0, lua_tostring(L, top + 1));
		ok = fclose(f) == 0;
	}
	lua_settop(L, top);
	return ok ? 1 : fail("Cannot write %s", syncFile);
}
static const char *readsync(const char *file, SyncFileHeader *h)
{
	long len;
	int i;
	long long created, synced;
	free(syncBuf);
	if (!(syncBuf = readfile(file && *file ? file : syncFile, &len))) return NULL;
	cur = syncBuf, end = syncBuf + len, bad = 0;
	if (strcmp(str(), "ZonesEngine sync")) return fail("%s is not a sync file", file), NULL;
	for (i = 0; i < 5; i++) h->text[i] = str();
	if (sscanf(str(), "%lld %lld %lf %lf %lf", &created, &synced, &h->SyncLocation.Latitude,
		&h->SyncLocation.Longitude, &h->SyncLocation.Altitude) != 5 || bad) return fail("%s is damaged", file), NULL;
	totm(created, h->tmCartDate, 0);
	totm(synced, h->tmSyncDate, 1);
	return cur;
}
int QuickSyncFileRead(const char *file, SyncFileHeader *h) { return readsync(file, h) != NULL; }
int RestoreSyncFile(const char *file)
{
	SyncFileHeader h;
	const char *code;
	if (!L) return fail("No cartridge is open");
	if (!(code = readsync(file, &h))) return 0;
	if (luaL_loadbuffer(L, code, end - code, "=sync") || lua_pcall(L, 0, 0, 0)) return luafail(L);
	return play("_Restored", "");
}

/* Objects */
short GetCartridgeIndex(void) { return L ? 0 : -1; }
int GetZonesObjectType(short idx)
{
	int type = 0;
	details("_Type", idx, 0, "i", &type);
	return type;
}
int GetZObjectName(short idx, char *buf, int size) { return objtext("is", idx, "Name", 0, buf, size); }
int GetZObjectDescription(short idx, char *buf, int size) { return objtext("is", idx, "Description", 0, buf, size); }
int GetZObjectDetails(short idx, void *d) { return details("_Details", idx, 0, "dddddihh", d); }
int CheckZObjectVisible(short idx)
{
	int visible = 0;
	details("_Visible", idx, 0, "i", &visible);
	return visible;
}
int GetZoneDetails(short idx, void *d) { return details("_ZoneDetails", idx, 0, "dddddddiiiiii", d); }
int GetTaskDetails(short idx, void *d) { return details("_Task", idx, 0, "iiii", d); }
int GetZonesIdxArray(short *a, int len) { return idxlist("_Zones", "", 0, 0, a, len); }
int GetActiveVisibleZones(short *a, int len) { return idxlist("_ActiveVisibleZones", "", 0, 0, a, len); }
int GetVisibleObjects(short *a, int len) { return idxlist("_VisibleObjects", "", 0, 0, a, len); }
int GetPlayerInventoryObjects(short *a, int len) { return idxlist("_Inventory", "", 0, 0, a, len); }
int GetActiveVisibleTasks(short *a, int len) { return idxlist("_ActiveVisibleTasks", "", 0, 0, a, len); }
int GetZonePointsArray(short idx, ZonePoint *points, int count)
{
	int top = L ? lua_gettop(L) : 0, n = 0, i;
	if (wcall("_Points", "i", idx)) {
		n = lua_objlen(L, -1) / 3;
		for (i = 0; points && i < n && i < count; i++) {
			lua_rawgeti(L, top + 1, 3 * i + 1);
			lua_rawgeti(L, top + 1, 3 * i + 2);
			lua_rawgeti(L, top + 1, 3 * i + 3);
			pack(L, "ddd", -3, (char *)(points + i));
			lua_pop(L, 3);
		}
	}
	if (L) lua_settop(L, top);
	return n;
}
int GetEmptyZonesListText(char *buf, int size) { return objtext("is", 0, "EmptyZonesListText", 0, buf, size); }
int GetEmptyYouSeeListText(char *buf, int size) { return objtext("is", 0, "EmptyYouSeeListText", 0, buf, size); }
int GetEmptyTasksListText(char *buf, int size) { return objtext("is", 0, "EmptyTasksListText", 0, buf, size); }
int GetPlayerEmptyInventoryText(char *buf, int size) { return objtext("is", 0, "EmptyInventoryListText", 0, buf, size); }
int GetZInputChoiceStrings(short idx, char *buf, int size, short *count)
{
	int top = L ? lua_gettop(L) : 0, n = 0, c = 0;
	if (wcall("_Choices", "i", idx) && lua_istable(L, -1)) n = join(L, 0, buf, size, &c);
	if (L) lua_settop(L, top);
	*count = c;
	return n;
}
int GetEnabledCommands(short idx, short *a, int len) { return idxlist("_Enabled", "i", idx, 0, a, len); }
int GetCommandMenuText(short idx, short cmd, char *buf, int size) { return objtext("isi", idx, "Text", cmd, buf, size); }
int GetCommandDetails(short idx, short cmd, void *d) { return details("_CmdDetails", idx, cmd, "ii", d); }
int GetCommandTargetObjects(short idx, short cmd, short *a, int len) { return idxlist("_Targets", "ii", idx, cmd, a, len); }
int GetEmptyCommandTargetObjectsListText(short idx, short cmd, char *buf, int size)
{
	return objtext("isi", idx, "EmptyTargetListText", cmd, buf, size);
}

/* Play */
int CartridgeCommand(int command)
{
	if (command == 1) logmsg(2, "Engine", "Starting cartridge %s", opened.h.text[1]);
	return command == 1 ? play("_Start", "") : L != NULL;
}
void ProcessLocation(double lat, double lon, double alt, double accuracy) { play("_Location", "ddd", lat, lon, alt); }
void ProcessTime(void) { play("_Time", ""); }
int ObjectCommand(short idx, short cmd, short target) { return play("_Command", "iii", idx, cmd, target); }
int ZObject_HandleClickEvent(short idx) { return play("_Click", "i", idx); }
int MessageBoxCommand(int button) { return play("_Answer", "i", button); }
int UserInputCommand(short idx, const char *input) { return play("_Input", "is", idx, input); }
int DebugLuaCommand(const char *command)
{
	if (!L) return fail("No cartridge is open");
	if (luaL_loadstring(L, command) || lua_pcall(L, 0, 0, 0)) return luafail(L);
	strcpy(lasterror, "no error");
	return play("_Sync", "");
}

/* The builder's Lua environment: expressions are Lua paths such as zone.Points[3].latitude. */
int LuaNewEnvironment(void)
{
	if (LB) lua_close(LB);
	LB = newstate();
	return 1;
}
int LuaDoFile(const char *file)
{
	int top, i;
	if (!LB) return fail("No Lua environment");
	top = lua_gettop(LB);
	if (luaL_loadfile(LB, file) || lua_pcall(LB, 0, LUA_MULTRET, 0)) return luafail(LB);
	lua_newtable(LB);
	for (i = top + 1; i < lua_gettop(LB); i++) {
		lua_pushvalue(LB, i);
		lua_rawseti(LB, -2, i - top);
	}
	lua_setglobal(LB, "LuaResult");
	lua_settop(LB, top);
	return 1;
}
int LuaDoString(const char *statement)
{
	if (!LB) return fail("No Lua environment");
	return luaL_loadstring(LB, statement) || lua_pcall(LB, 0, 0, 0) ? luafail(LB) : 1;
}
static int eval(const char *expr)
{
	if (!LB) return fail("No Lua environment");
	lua_pushfstring(LB, "return %s", expr);
	int failed = luaL_loadstring(LB, lua_tostring(LB, -1));
	lua_remove(LB, -2);
	return failed || lua_pcall(LB, 0, 1, 0) ? luafail(LB) : 1;
}
static int evalfail(const char *expr, const char *what)
{
	lua_pop(LB, 1);
	return fail("%s is not %s", expr, what);
}
int LuaGetString(const char *expr, char *buf, int size)
{
	if (!eval(expr)) return 0;
	if (!lua_isstring(LB, -1)) return evalfail(expr, "a string");
	int n = text(lua_tostring(LB, -1), buf, size);
	lua_pop(LB, 1);
	return n;
}
int LuaGetBoolean(const char *expr, int *value)
{
	if (!eval(expr)) return 0;
	if (lua_isnil(LB, -1)) return evalfail(expr, "set");
	*value = lua_toboolean(LB, -1);
	lua_pop(LB, 1);
	return 1;
}
int LuaGetNumber(const char *expr, double *value)
{
	if (!eval(expr)) return 0;
	if (!lua_isnumber(LB, -1)) return evalfail(expr, "a number");
	*value = lua_tonumber(LB, -1);
	lua_pop(LB, 1);
	return 1;
}
int LuaGetType(const char *expr, int *type)
{
	if (!eval(expr)) return 0;
	*type = lua_type(LB, -1);
	lua_pop(LB, 1);
	return 1;
}
int LuaGetTableKeys(const char *expr, char *buf, int size, int *count)
{
	if (!eval(expr)) return 0;
	if (!lua_istable(LB, -1)) return evalfail(expr, "a table");
	int n = join(LB, 1, buf, size, count);
	if (n == 0 && buf && size > 0) buf[0] = 0;
	lua_pop(LB, 1);
	return n ? n : 1;
}
