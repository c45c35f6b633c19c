-- Wherigo.lua: the Lua module of the ZonesEngine stand-in (stubs/ZonesEngine), embedded in libZonesEngine.so
-- and loaded by a cartridge's require "Wherigo". It is not the real engine's module: it defines only what the
-- builder's LuaOutput writes into a cartridge, AllZObjects and GetAllOfType that the builder's Open reads, and
-- the engine's own helpers (names starting with "_") that ZonesEngine.c calls. ZonesEngine.c hands in the host
-- table: raise(event, layout, ...) raises a registered callback, now() gives seconds.
local host = ...
Wherigo = {}
local W = Wherigo

local function call(o, name, ...)
	local f = o and o[name]
	if type(f) == "function" then return f(o, ...) end
end
local function ix(o) return type(o) == "table" and o.ObjIndex or -1 end

-- A class is called to make an instance (Wherigo.ZItem(cart), Wherigo.ZCommand{...}).
local function class(name, base)
	local c = setmetatable({_type = name}, {__index = base, __call = function(c, ...) return c:_new(...) end})
	c.__index = c
	return c
end

local units = {meters = 1, m = 1, feet = 0.3048, ft = 0.3048, kilometers = 1000, km = 1000,
	miles = 1609.344, mi = 1609.344, nauticalmiles = 1852}
W.Distance = class("Distance")
function W.Distance:_new(value, u) return setmetatable({value = value or 0, units = u or "meters"}, self) end
local function meters(d) return d and d.value * (units[string.lower(d.units)] or 1) or -1 end

W.ZonePoint = class("ZonePoint")
function W.ZonePoint:_new(lat, lon, alt)
	if type(alt) ~= "table" then alt = W.Distance(alt) end
	return setmetatable({latitude = lat, longitude = lon, altitude = alt}, self)
end
W.INVALID_ZONEPOINT = W.ZonePoint(360, 360, 360)

W.ZCommand = class("ZCommand")
W.ZCommand.Enabled, W.ZCommand.CmdWith = true, false
function W.ZCommand:_new(t) return setmetatable(t or {}, self) end

-- Objects: Wherigo.ZItem(cart) or Wherigo.ZItem{Cartridge = cart, Container = zone}.
W.ZObject = class("ZObject")
W.ZObject.Name, W.ZObject.Description, W.ZObject.Visible, W.ZObject.Active = "", "", true, true
function W.ZObject:_new(a)
	local cart, container = a, nil
	if a and not a._type then cart, container = a.Cartridge, a.Container end
	local o = setmetatable({Inventory = {}, Commands = {}, Cartridge = cart}, self)
	if cart then table.insert(cart.AllZObjects, o) end
	if W._Objects then o.ObjIndex = #W._Objects + 1; W._Objects[o.ObjIndex] = o end
	if container then o:MoveTo(container) end
	return o
end
function W.ZObject:MoveTo(container)
	local old = self.Container
	if old then
		for i, v in ipairs(old.Inventory) do if v == self then table.remove(old.Inventory, i) break end end
	end
	self.Container = container
	if container then table.insert(container.Inventory, self) end
end
function W.ZObject:Contains(o)
	if o == W.Player and self._type == "Zone" then return self.ZoneState == "Inside" end
	o = o and o.Container
	while o do
		if o == self then return true end
		o = o.Container
	end
	return false
end

W.ZCartridge = class("ZCartridge", W.ZObject)
function W.ZCartridge:_new()
	local o = W.ZObject._new(self)
	o.AllZObjects = {}
	W._cart = o
	return o
end
function W.ZCartridge:GetAllOfType(t)
	local r = {}
	for _, o in ipairs(self.AllZObjects) do if o._type == t then r[#r + 1] = o end end
	return r
end
function W.ZCartridge:RequestSync() host.raise(9, "i", 2) end

W.ZMedia = class("ZMedia", W.ZObject)
W.Zone = class("Zone", W.ZObject)
W.Zone.ShowObjects, W.Zone.ZoneState = "OnEnter", "NotInRange"
W.ZItem = class("ZItem", W.ZObject)
W.ZCharacter = class("ZCharacter", W.ZObject)
W.ZTask = class("ZTask", W.ZObject)
W.ZTask.Complete, W.ZTask.CorrectState = false, "None"
W.ZInput = class("ZInput", W.ZObject)
W.ZInput.InputType, W.ZInput.Choices = "Text", {}
W.ZTimer = class("ZTimer", W.ZObject)
W.ZTimer.Type, W.ZTimer.Duration, W.ZTimer.Running = "Countdown", 0, false
function W.ZTimer:Start()
	if self.Running then return end
	self.Running, self._due = true, host.now() + (tonumber(self.Duration) or 0)
	call(self, "OnStart")
end
function W.ZTimer:Stop()
	if not self.Running then return end
	self.Running = false
	call(self, "OnStop")
end
function W.ZTimer:Tick() call(self, "OnTick") end

W.Player = W.ZCharacter()
W.Player.Name, W.Player.ObjectLocation = "Player", W.ZonePoint(0, 0, 0)

-- What a cartridge's events call; each raises the callback the programs registered.
W.MAINSCREEN, W.LOCATIONSCREEN, W.ITEMSCREEN, W.INVENTORYSCREEN, W.TASKSCREEN, W.DETAILSCREEN = 0, 1, 2, 3, 4, 5
local function box(t)
	W._box = t
	local b = t.Buttons or {}
	host.raise(1, "sssh", t.Text or "", b[1], b[2], ix(t.Media))
end
function W.MessageBox(t) W._dialog = nil; box(t) end
function W.Dialog(t)
	W._dialog = {unpack(t)}
	if W._dialog[1] then box(table.remove(W._dialog, 1)) end
end
local inputTypes = {Text = 1, Number = 2, MultipleChoice = 3}
function W.GetInput(z) host.raise(4, "ishh", inputTypes[z.InputType] or 1, z.Text or "", ix(z), ix(z.Media)) end
function W.ShowScreen(screen, o) host.raise(10, "ih", screen, ix(o)) end
function W.PlayAudio(m) host.raise(2, "sh", m and m.AltText or "", ix(m)) end
function W.ShowStatusText(text) host.raise(3, "c", text or "") end
function W.Command(c) host.raise(14, "iss", 0, c, "") end
function W.NoCaseEquals(a, b) return string.lower(tostring(a)) == string.lower(tostring(b)) end

-- Geometry: metres and bearing between points; a zone's closest point to p and whether p is inside it.
local rad, R = math.rad, 6371008.8
local function dist(a, b)
	local la1, la2, dlo = rad(a.latitude), rad(b.latitude), rad(b.longitude - a.longitude)
	local h = math.sin((la2 - la1) / 2) ^ 2 + math.cos(la1) * math.cos(la2) * math.sin(dlo / 2) ^ 2
	local br = math.deg(math.atan2(math.sin(dlo) * math.cos(la2),
		math.cos(la1) * math.sin(la2) - math.sin(la1) * math.cos(la2) * math.cos(dlo)))
	return 2 * R * math.asin(math.min(1, math.sqrt(h))), (br + 360) % 360
end
local function closest(z, p)
	local pts, k, inside, best, bd = z.Points or {}, math.cos(rad(p.latitude)), false, p, math.huge
	for i = 1, #pts do
		local a, b = pts[i], pts[i % #pts + 1]
		if (a.latitude > p.latitude) ~= (b.latitude > p.latitude) and p.longitude < (b.longitude - a.longitude)
			* (p.latitude - a.latitude) / (b.latitude - a.latitude) + a.longitude then inside = not inside end
		local ax, ay = (a.longitude - p.longitude) * k, a.latitude - p.latitude
		local dx, dy = (b.longitude - a.longitude) * k, b.latitude - a.latitude
		local t = dx * dx + dy * dy > 0 and math.max(0, math.min(1, -(ax * dx + ay * dy) / (dx * dx + dy * dy))) or 0
		local x, y = ax + t * dx, ay + t * dy
		if x * x + y * y < bd then
			bd = x * x + y * y
			best = W.ZonePoint(a.latitude + t * (b.latitude - a.latitude), a.longitude + t * (b.longitude - a.longitude), 0)
		end
	end
	if inside then return true, p end
	return false, best
end
local function where(o)
	local p = W.Player.ObjectLocation
	if o._type == "Zone" then local _, c = closest(o, p) return c end
	if o == W.Player or o.Container == W.Player then return p end
	local l = o.ObjectLocation
	if l and l.latitude ~= 360 then return l end
	return o.Container and where(o.Container) or W.INVALID_ZONEPOINT
end

-- The engine's helpers: objects by index (0 the cartridge, 1.. its media in the order of the .gwc's media
-- records, then the other objects, then the player), their state, lists of indexes, play and saving.
local O
function W._Index()
	O = {[0] = W._cart}
	W._cart.ObjIndex = 0
	for pass = 1, 2 do
		for _, o in ipairs(W._cart.AllZObjects) do
			if (o._type == "ZMedia") == (pass == 1) then O[#O + 1] = o; o.ObjIndex = #O end
		end
	end
	O[#O + 1] = W.Player
	W.Player.ObjIndex, W.Player.Cartridge = #O, W._cart
	W._Objects = O
	W._Snapshot()
end
local kinds = {ZCartridge = 2, Zone = 3, ZItem = 4, ZTask = 5, ZCharacter = 6, ZTimer = 7, ZMedia = 8, ZInput = 9}
function W._Type(i) return kinds[O[i]._type] or 1 end
local function showing(z)
	local s, st = z.ShowObjects, z.ZoneState
	return z.Active and z.Visible and (s == "Always" or st == "Inside" and s ~= "Never" or s == "OnProximity" and st == "Proximity")
end
local function seen(o)
	return (o._type == "ZItem" or o._type == "ZCharacter") and o ~= W.Player and o.Visible and o.Container ~= nil
		and o.Container._type == "Zone" and showing(o.Container)
end
local function held(o) return o.Container == W.Player and o.Visible end
function W._Visible(i)
	local o = O[i]
	if o._type == "Zone" or o._type == "ZTask" then return o.Active and o.Visible end
	if o._type == "ZItem" or o._type == "ZCharacter" then return held(o) or seen(o) end
	return o.Visible
end
function W._Details(i)
	local o, d, b = O[i], 0, 0
	local l = where(o)
	if l.latitude ~= 360 then d, b = dist(W.Player.ObjectLocation, l) end
	return l.latitude, l.longitude, l.altitude.value, d, b, W._Visible(i), ix(o.Media), ix(o.Icon)
end
local shows = {Never = 1, OnEnter = 2, OnProximity = 3, Always = 4}
local states = {Inside = 1, Proximity = 2, Distant = 3, NotInRange = 4}
local function zone(z)
	local p = W.Player.ObjectLocation
	local inside, c = closest(z, p)
	local d, b = 0, 0
	if not inside then d, b = dist(p, c) end
	return c, d, b, inside
end
function W._ZoneDetails(i)
	local z = O[i]
	local c, d, b = zone(z)
	return c.latitude, c.longitude, c.altitude.value, meters(z.DistanceRange), meters(z.ProximityRange), d, b,
		z.AllowSetPositionTo, z.Active, z.Visible, showing(z), shows[z.ShowObjects] or 0, states[z.ZoneState] or 0
end
function W._Points(i)
	local r = {}
	for _, p in ipairs(O[i].Points or {}) do r[#r + 1], r[#r + 2], r[#r + 3] = p.latitude, p.longitude, p.altitude.value end
	return r
end
local correct = {None = 1, Correct = 2, NotCorrect = 3}
function W._Task(i) local t = O[i] return t.Active, t.Complete, t.Visible, correct[t.CorrectState] or 0 end
local function all(f)
	local r = {}
	for i = 1, #O do if f(O[i]) then r[#r + 1] = i end end
	return r
end
function W._Zones() return all(function(o) return o._type == "Zone" end) end
function W._ActiveVisibleZones() return all(function(o) return o._type == "Zone" and o.Active and o.Visible end) end
function W._ActiveVisibleTasks() return all(function(o) return o._type == "ZTask" and o.Active and o.Visible end) end
function W._VisibleObjects() return all(seen) end
function W._Inventory() return all(held) end
function W._Choices(i) return O[i].Choices end

-- Commands are numbered by their keys in sorted order.
local function commands(o)
	local k = {}
	for n in pairs(o.Commands or {}) do k[#k + 1] = n end
	table.sort(k)
	return k
end
local function command(o, c)
	local n = commands(o)[c + 1]
	return n, n and o.Commands[n]
end
function W._Enabled(i)
	local r = {}
	for c, n in ipairs(commands(O[i])) do if O[i].Commands[n].Enabled then r[#r + 1] = c - 1 end end
	return r
end
function W._CmdDetails(i, c) local _, z = command(O[i], c) return z.Enabled, z.CmdWith end
function W._Targets(i, c)
	local _, z = command(O[i], c)
	return all(function(t)
		if t == O[i] or not (held(t) or seen(t)) then return false end
		if not z.WorksWithList then return true end
		for _, w in pairs(z.WorksWithList) do if w == t then return true end end
		return false
	end)
end
local defaults = {EmptyZonesListText = "No locations", EmptyYouSeeListText = "Nothing of interest",
	EmptyTasksListText = "No new tasks", EmptyInventoryListText = "No items", EmptyTargetListText = "Nothing available"}
function W._Text(i, field, c)
	local o = O[i]
	if c then o = select(2, command(o, c)) end
	local v = o[field]
	if v == nil then v = defaults[field] or "" end
	return tostring(v)
end

function W._Start() call(W._cart, "OnStart") end
function W._Click(i)
	if type(O[i].OnClick) ~= "function" then return false end
	O[i]:OnClick()
	return true
end
function W._Command(i, c, t)
	local n = command(O[i], c)
	if not n then return false end
	call(O[i], "On" .. n, O[t])
	return true
end
function W._Answer(n)
	local t = W._box
	W._box = nil
	if t and t.Callback then t.Callback(n == 1 and "Button1" or n == 2 and "Button2" or nil) end
	if not W._box and W._dialog and W._dialog[1] then box(table.remove(W._dialog, 1)) end
end
function W._Input(i, text) call(O[i], "OnGetInput", text) end
function W._Time()
	local now = host.now()
	for i = 1, #O do
		local t = O[i]
		if t._type == "ZTimer" and t.Running and now >= t._due then
			if t.Type == "Interval" then t._due = now + (tonumber(t.Duration) or 0) else t.Running = false end
			call(t, "OnTick")
		end
	end
end
function W._Location(lat, lon, alt)
	W.Player.ObjectLocation = W.ZonePoint(lat, lon, alt)
	local info, changed = {}, {}
	for i = 1, #O do
		local z = O[i]
		if z._type == "Zone" and z.Active then
			local c, d, b, inside = zone(z)
			local far = meters(z.DistanceRange)
			local st = inside and "Inside" or d <= meters(z.ProximityRange) and "Proximity"
				or (far < 0 or d <= far) and "Distant" or "NotInRange"
			if st ~= z.ZoneState then changed[#changed + 1] = {z, z.ZoneState}; z.ZoneState = st end
			info[#info + 1] = {c.latitude, c.longitude, c.altitude.value, d, b, z.Visible, showing(z), z.Name, states[st], i}
		end
	end
	for _, c in ipairs(changed) do
		if c[2] == "Inside" then call(c[1], "OnExit") end
		call(c[1], c[1].ZoneState == "Inside" and "OnEnter" or "On" .. c[1].ZoneState)
	end
	host.raise(5, info)
end

-- Changes since the last call raise InventoryChanged, AttributeChanged and CommandChanged.
local attributes = {Name = 1, Description = 2, Visible = 3, Media = 4, Icon = 5, Active = 6, Gender = 7, Type = 8,
	Complete = 9, CorrectState = 10}
local snapshot = {}
local function state(o)
	local s = {Container = o.Container, commands = {}}
	for k in pairs(attributes) do s[k] = o[k] end
	for n, c in pairs(o.Commands or {}) do s.commands[n] = c.Enabled end
	return s
end
function W._Snapshot() for i = 0, #O do snapshot[O[i]] = state(O[i]) end end
function W._Sync()
	for i = 0, #O do
		local o = O[i]
		local old, new = snapshot[o] or state(o), state(o)
		snapshot[o] = new
		if new.Container ~= old.Container then host.raise(6, "hhh", i, ix(old.Container), ix(new.Container)) end
		for k, a in pairs(attributes) do if new[k] ~= old[k] then host.raise(7, "ih", a, i) end end
		for c, n in ipairs(commands(o)) do
			if new.commands[n] ~= old.commands[n] then host.raise(8, "ishh", new.commands[n], o.Commands[n].Text, c - 1, i) end
		end
	end
end

-- Saving: Lua that puts the objects' state and the cartridge's variables back, and the player's position.
local function literal(v)
	local t = type(v)
	if t == "string" then return string.format("%q", v) end
	if t == "number" then return string.format("%.17g", v) end
	if t == "boolean" or t == "nil" then return tostring(v) end
	if t ~= "table" then return nil end
	if v.ObjIndex then return "O[" .. v.ObjIndex .. "]" end
	if v._type == "ZonePoint" then
		return string.format("Wherigo.ZonePoint(%s,%s,%s)", literal(v.latitude), literal(v.longitude), literal(v.altitude.value))
	end
	if v._type == "Distance" then return string.format("Wherigo.Distance(%s,%s)", literal(v.value), literal(v.units)) end
end
function W._Save()
	local r = {"local O = Wherigo._Objects"}
	for i = 0, #O do
		local o = O[i]
		for k, v in pairs(o) do
			local l = type(k) == "string" and k:sub(1, 1) ~= "_" and k ~= "Container" and literal(v)
			if l then r[#r + 1] = string.format("O[%d][%q] = %s", i, k, l) end
		end
		r[#r + 1] = string.format("O[%d]:MoveTo(%s)", i, literal(o.Container))
		for n, c in pairs(o.Commands or {}) do r[#r + 1] = string.format("O[%d].Commands[%q].Enabled = %s", i, n, tostring(c.Enabled)) end
		if o.Running then r[#r + 1] = string.format("O[%d]._due = Wherigo._now() + %s", i, literal(o._due - host.now())) end
	end
	for k in pairs(W._cart.ZVariables or {}) do
		local l = literal(_G[k])
		if l then r[#r + 1] = string.format("%s = %s", k, l) end
	end
	local p = W.Player.ObjectLocation
	return table.concat(r, "\n"), p.latitude, p.longitude, p.altitude.value
end
W._now = host.now
function W._Restored()
	W._Snapshot()
	call(W._cart, "OnRestore")
end

return W
