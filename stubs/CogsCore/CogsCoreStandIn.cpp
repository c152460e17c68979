// Stand-in for the native Cogs.Core engine (Cogs.Core.x64.Release.dll).
//
// Cogs.Core is a renderer and is not rebuilt here. This file exports the C entry points that the
// Lormemex.Cogs C# API declares and keeps the engine's bookkeeping that the C# side relies on:
// contexts and their variables, entities, names, parents and children, components, component-type
// and field ids handed out by name, typed field values, transforms, input mappings, callbacks and
// messages. It renders nothing: render() only delivers queued callbacks and messages.
#include <algorithm>
#include <cmath>
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <map>
#include <memory>
#include <set>
#include <sstream>
#include <stdexcept>
#include <cctype>
#include <string>
#include <tuple>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

namespace {

const size_t NoId = SIZE_MAX;
const uint16_t NoField = UINT16_MAX;

typedef void (*LoggerCallback)(const char* message, const char* source, int category);
typedef void (*FileLineLoggerCallback)(const char* file, int line, const char* message, const char* source, int category);
typedef void (*NeedsUpdateCallback)(void* data);
typedef void (*ReadbackCallback)(void* context, const char* key, void* value, int size);
typedef void (*HierarchyChangeCallback)(void* context, size_t entityId);
typedef void (*MessageCallback)(int message, void* data);

LoggerCallback loggerCallback = nullptr;
FileLineLoggerCallback fileLineLoggerCallback = nullptr;

enum Category { Trace, Debug, Info, Warning, Error, Fatal };

void logMessage(Category category, const std::string& message)
{
    if (loggerCallback) loggerCallback(message.c_str(), "Cogs.Core", category);
}

// ---- Component types and fields, handed out by name ------------------------------------------

struct ComponentType
{
    std::string name;
    std::vector<std::string> fields;
};

std::vector<ComponentType>& componentTypes()
{
    static std::vector<ComponentType> types;
    return types;
}

uint16_t typeId(const std::string& name)
{
    auto& types = componentTypes();
    for (size_t i = 0; i < types.size(); ++i) {
        if (types[i].name == name) return (uint16_t)i;
    }
    types.push_back({ name, {} });
    return (uint16_t)(types.size() - 1);
}

uint16_t fieldId(uint16_t type, const std::string& name)
{
    auto& types = componentTypes();
    if (type >= types.size()) return NoField;
    auto& fields = types[type].fields;
    for (size_t i = 0; i < fields.size(); ++i) {
        if (fields[i] == name) return (uint16_t)i;
    }
    fields.push_back(name);
    return (uint16_t)(fields.size() - 1);
}

// ---- Field values -------------------------------------------------------------------------------

// Kind of setter that wrote a field; the asset writer uses it.
enum FieldKind { KFloat, KDouble, KInt, KUInt, KInt64, KUInt64, KBool, KEntity, KVec2, KVec3, KVec4, KQuat, KMat4,
                 KVec2d, KVec3d, KString, KMultiFloat, KMultiInt, KMultiUInt, KMultiVec2, KMultiVec3, KMultiVec4,
                 KMultiEntity, KMultiString, KResource, KResourceArray };

struct FieldValue
{
    FieldKind kind;
    std::vector<uint8_t> bytes;
    std::vector<std::string> strings;
};

struct Entity
{
    size_t id = NoId;
    std::string name;
    std::string templateName;
    size_t parent = NoId;
    std::vector<size_t> children;
    std::vector<uint16_t> components;
    std::map<uint32_t, FieldValue> fields;
    std::vector<std::pair<uint16_t, MessageCallback>> messageCallbacks;
    std::vector<size_t> assetEntities; // made by the AssetComponent's asset field
};

struct Mapping
{
    std::string name;
    std::string device;
    std::string input;
    float scale;
};

struct Resource
{
    std::string kind;
    std::string path;
    std::vector<uint8_t> bytes;
};

struct Context
{
    int width = 0;
    int height = 0;
    std::map<std::string, std::string> variables;
    std::map<size_t, Entity> entities;
    NeedsUpdateCallback updateCallback = nullptr;
    void* updateData = nullptr;
    ReadbackCallback readbackCallback = nullptr;
    HierarchyChangeCallback hierarchyCallback = nullptr;
    std::vector<Mapping> actions;
    std::vector<Mapping> axes;
    std::set<std::string> pressed;
    float wheel = 0;
    std::set<std::string> dynamicTypes;
    std::map<std::string, int> messageIds;
    std::vector<std::tuple<size_t, uint16_t, int>> queuedMessages; // entity, component type, message
    std::map<int, Resource> resources;
    int nextResourceId = 1;
    std::vector<std::string> searchPaths;
    std::map<std::string, std::string> registered;
    std::set<size_t> defaults;
};

size_t nextEntityId = 1;

Context* ctx(void* context) { return static_cast<Context*>(context); }

Entity* find(void* context, size_t id)
{
    if (!context) return nullptr;
    auto it = ctx(context)->entities.find(id);
    return it == ctx(context)->entities.end() ? nullptr : &it->second;
}

uint32_t key(uint16_t component, uint16_t field) { return ((uint32_t)component << 16) | field; }

void setBytes(void* context, size_t entity, uint16_t component, uint16_t field, FieldKind kind, const void* data, size_t size)
{
    Entity* e = find(context, entity);
    if (!e || field == NoField) return;
    FieldValue& value = e->fields[key(component, field)];
    value.kind = kind;
    value.bytes.assign((const uint8_t*)data, (const uint8_t*)data + size);
    value.strings.clear();
}

const FieldValue* getValue(void* context, size_t entity, uint16_t component, uint16_t field)
{
    Entity* e = find(context, entity);
    if (!e) return nullptr;
    auto it = e->fields.find(key(component, field));
    return it == e->fields.end() ? nullptr : &it->second;
}

// The engine's defaults for fields that were never set; everything else reads as zero.
bool defaultBytes(uint16_t component, uint16_t field, void* out, size_t size)
{
    static const float one3[3] = { 1, 1, 1 };
    static const float identity[4] = { 0, 0, 0, 1 };
    static const int32_t trueValue = 1;
    static const int32_t defaultLayer = 1;
    auto& types = componentTypes();
    if (component >= types.size() || field >= types[component].fields.size()) return false;
    const std::string& type = types[component].name;
    const std::string& name = types[component].fields[field];
    const void* src = nullptr;
    size_t n = 0;
    if (type == "TransformComponent" && name == "scale") { src = one3; n = sizeof(one3); }
    else if (type == "TransformComponent" && name == "rotation") { src = identity; n = sizeof(identity); }
    else if (type == "SceneComponent" && (name == "visible" || name == "pickable")) { src = &trueValue; n = 1; }
    else if (type == "RenderComponent" && name == "layer") { src = &defaultLayer; n = sizeof(defaultLayer); }
    if (!src) return false;
    std::memcpy(out, src, std::min(n, size));
    return true;
}

void getBytes(void* context, size_t entity, uint16_t component, uint16_t field, void* out, size_t size)
{
    std::memset(out, 0, size);
    const FieldValue* value = getValue(context, entity, component, field);
    if (value) {
        std::memcpy(out, value->bytes.data(), std::min(size, value->bytes.size()));
    } else {
        defaultBytes(component, field, out, size);
    }
}

template <typename T>
T fieldOf(void* context, size_t entity, const char* component, const char* field)
{
    T value;
    uint16_t type = typeId(component);
    getBytes(context, entity, type, fieldId(type, field), &value, sizeof(T));
    return value;
}

bool hasComponent(const Entity& e, const char* component)
{
    uint16_t type = typeId(component);
    return std::find(e.components.begin(), e.components.end(), type) != e.components.end();
}

// ---- Matrices (column-major, as the C# Matrix4) ---------------------------------------------------

struct Mat4 { float m[16]; };
struct Vec3 { float x, y, z; };
struct Vec3d { double x, y, z; };
struct Quat { float x, y, z, w; };

Mat4 identityMatrix()
{
    Mat4 r = {};
    r.m[0] = r.m[5] = r.m[10] = r.m[15] = 1;
    return r;
}

Mat4 multiply(const Mat4& a, const Mat4& b)
{
    Mat4 r = {};
    for (int c = 0; c < 4; ++c)
        for (int row = 0; row < 4; ++row)
            for (int k = 0; k < 4; ++k)
                r.m[c * 4 + row] += a.m[k * 4 + row] * b.m[c * 4 + k];
    return r;
}

Mat4 inverse(const Mat4& a)
{
    // Gauss-Jordan elimination on [A | I].
    double m[4][8];
    for (int row = 0; row < 4; ++row)
        for (int c = 0; c < 4; ++c) {
            m[row][c] = a.m[c * 4 + row];
            m[row][c + 4] = row == c ? 1 : 0;
        }
    for (int c = 0; c < 4; ++c) {
        int pivot = c;
        for (int row = c + 1; row < 4; ++row)
            if (std::fabs(m[row][c]) > std::fabs(m[pivot][c])) pivot = row;
        if (std::fabs(m[pivot][c]) < 1e-12) return identityMatrix();
        for (int k = 0; k < 8; ++k) std::swap(m[c][k], m[pivot][k]);
        double d = m[c][c];
        for (int k = 0; k < 8; ++k) m[c][k] /= d;
        for (int row = 0; row < 4; ++row) {
            if (row == c) continue;
            double f = m[row][c];
            for (int k = 0; k < 8; ++k) m[row][k] -= f * m[c][k];
        }
    }
    Mat4 r;
    for (int row = 0; row < 4; ++row)
        for (int c = 0; c < 4; ++c) r.m[c * 4 + row] = (float)m[row][c + 4];
    return r;
}

Mat4 localTransform(void* context, size_t entity)
{
    Vec3 position = fieldOf<Vec3>(context, entity, "TransformComponent", "position");
    Vec3d coordinates = fieldOf<Vec3d>(context, entity, "TransformComponent", "coordinates");
    Quat q = fieldOf<Quat>(context, entity, "TransformComponent", "rotation");
    Vec3 s = fieldOf<Vec3>(context, entity, "TransformComponent", "scale");
    Mat4 r = identityMatrix();
    float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
    float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z, wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
    float rot[9] = { 1 - 2 * (yy + zz), 2 * (xy + wz), 2 * (xz - wy),
                     2 * (xy - wz), 1 - 2 * (xx + zz), 2 * (yz + wx),
                     2 * (xz + wy), 2 * (yz - wx), 1 - 2 * (xx + yy) };
    float scale[3] = { s.x, s.y, s.z };
    for (int c = 0; c < 3; ++c)
        for (int row = 0; row < 3; ++row) r.m[c * 4 + row] = rot[c * 3 + row] * scale[c];
    r.m[12] = (float)(position.x + coordinates.x);
    r.m[13] = (float)(position.y + coordinates.y);
    r.m[14] = (float)(position.z + coordinates.z);
    return r;
}

Mat4 worldTransform(void* context, size_t entity)
{
    Entity* e = find(context, entity);
    if (!e) return identityMatrix();
    Mat4 local = localTransform(context, entity);
    return e->parent == NoId ? local : multiply(worldTransform(context, e->parent), local);
}

// ---- Entities -----------------------------------------------------------------------------------

void fireHierarchyChange(void* context, size_t entity)
{
    if (ctx(context)->hierarchyCallback) ctx(context)->hierarchyCallback(context, entity);
}

int messageId(void* context, const std::string& name)
{
    auto& ids = ctx(context)->messageIds;
    auto it = ids.find(name);
    if (it != ids.end()) return it->second;
    int id = (int)ids.size();
    ids[name] = id;
    return id;
}

void deliver(void* context, size_t entity, int message, void* data, int component = -1)
{
    Entity* e = find(context, entity);
    if (!e) return;
    auto callbacks = e->messageCallbacks;
    for (auto& cb : callbacks)
        if (component < 0 || cb.first == component) cb.second(message, data);
}

void broadcast(void* context, int message, size_t data)
{
    std::vector<size_t> ids;
    for (auto& e : ctx(context)->entities)
        if (!e.second.messageCallbacks.empty()) ids.push_back(e.first);
    for (size_t id : ids) deliver(context, id, message, (void*)data);
}

size_t newEntity(void* context, const std::string& templateName, const std::string& name = std::string())
{
    size_t id = nextEntityId++;
    Entity& e = ctx(context)->entities[id];
    e.id = id;
    e.templateName = templateName;
    e.name = name;
    broadcast(context, messageId(context, "EntityCreated"), id);
    return id;
}

void detach(void* context, size_t child)
{
    Entity* c = find(context, child);
    if (!c || c->parent == NoId) return;
    Entity* p = find(context, c->parent);
    if (p) p->children.erase(std::remove(p->children.begin(), p->children.end(), child), p->children.end());
    c->parent = NoId;
}

void removeEntity(void* context, size_t id)
{
    Entity* e = find(context, id);
    if (!e) return;
    std::vector<size_t> children = e->children;
    for (size_t child : children) removeEntity(context, child);
    detach(context, id);
    e = find(context, id);
    std::vector<std::pair<uint16_t, MessageCallback>> callbacks = e->messageCallbacks;
    int cleanup = messageId(context, "Cleanup");
    for (auto& cb : callbacks) cb.second(cleanup, nullptr);
    ctx(context)->entities.erase(id);
    broadcast(context, messageId(context, "EntityDestroyed"), id);
}

void addComponent(Entity& e, uint16_t type)
{
    if (std::find(e.components.begin(), e.components.end(), type) == e.components.end()) e.components.push_back(type);
}

size_t createDefault(void* context, const char* templateName, const char* name, std::vector<const char*> components)
{
    size_t id = newEntity(context, templateName, name);
    ctx(context)->defaults.insert(id);
    for (const char* component : components) addComponent(ctx(context)->entities[id], typeId(component));
    return id;
}

template <typename T>
void setField(void* context, size_t entity, const char* component, const char* field, FieldKind kind, const T& value)
{
    uint16_t type = typeId(component);
    setBytes(context, entity, type, fieldId(type, field), kind, &value, sizeof(T));
}

void createDefaults(void* context)
{
    for (const char* name : { "DirectionalLight", "HeadLight", "FillLight" }) {
        size_t light = createDefault(context, "Light", name, { "TransformComponent", "SceneComponent", "LightComponent" });
        setField(context, light, "LightComponent", "enabled", KBool, true);
        setField(context, light, "LightComponent", "intensity", KFloat, 1.0f);
        float white[4] = { 1, 1, 1, 1 };
        setField(context, light, "LightComponent", "lightColor", KVec4, white);
    }
    createDefault(context, "Fog", "Fog", { "TransformComponent", "SceneComponent", "FogComponent" });
    size_t camera = createDefault(context, "Camera", "Camera", { "TransformComponent", "SceneComponent", "CameraComponent" });
    setField(context, camera, "CameraComponent", "fieldOfView", KFloat, (float)(M_PI / 4));
    setField(context, camera, "CameraComponent", "nearDistance", KFloat, 0.1f);
    setField(context, camera, "CameraComponent", "farDistance", KFloat, 10000.0f);
    setField(context, camera, "CameraComponent", "orthoHeight", KFloat, 2.0f);
}

// Key names in the order of the engine's key codes (Lormemex.Cogs.Key).
const char* keyNames[] = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S",
    "T", "U", "V", "W", "X", "Y", "Z", "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine",
    "Left", "Right", "Up", "Down", "Shift", "LeftShift", "RightShift", "Control", "LeftControl", "RightControl", "Alt",
    "LeftAlt", "RightAlt", "CapsLock", "Tab", "Escape", "Enter", "Space", "Insert", "Delete", "Backspace", "Home", "End",
    "PageUp", "PageDown", "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12" };

const char* buttonNames[] = { "None", "LeftButton", "MiddleButton", "RightButton" };

std::string keyName(uint32_t key)
{
    return key < sizeof(keyNames) / sizeof(keyNames[0]) ? keyNames[key] : std::string();
}

std::string buttonName(uint32_t button)
{
    return button < sizeof(buttonNames) / sizeof(buttonNames[0]) ? buttonNames[button] : std::string();
}

float axisValue(Context* c, const std::string& name)
{
    float value = 0;
    for (auto& m : c->axes) {
        if (m.name != name) continue;
        if (m.device == "Mouse" && m.input == "Wheel") value += m.scale * c->wheel;
        else if (c->pressed.count(m.device + "." + m.input)) value += m.scale;
    }
    return value;
}

std::string toText(double value)
{
    std::ostringstream s;
    s.precision(17);
    s << value;
    return s.str();
}

// ---- Resources and assets ---------------------------------------------------------------------------

bool readResource(Context* c, const std::string& path, std::string& contents)
{
    auto registered = c->registered.find(path);
    if (registered != c->registered.end()) {
        contents = registered->second;
        return true;
    }
    std::vector<std::string> candidates = { path };
    if (path.find('/') == std::string::npos && path.find('\\') == std::string::npos)
        for (auto& dir : c->searchPaths) candidates.push_back(dir + "/" + path);
    for (auto& candidate : candidates) {
        FILE* file = std::fopen(candidate.c_str(), "rb");
        if (!file) continue;
        contents.clear();
        char buffer[4096];
        size_t n;
        while ((n = std::fread(buffer, 1, sizeof(buffer), file)) > 0) contents.append(buffer, n);
        std::fclose(file);
        return true;
    }
    logMessage(Error, "Could not find resource file: " + path);
    return false;
}

int storeResource(Context* c, int id, Resource resource)
{
    if (id < 0) id = c->nextResourceId++;
    c->resources[id] = std::move(resource);
    return id;
}

int bytesPerPixel(int format)
{
    static const int sizes[] = { 0, 1, 2, 3, 4, 4, 16 };
    return format >= 0 && format < 7 ? sizes[format] : 0;
}

// Element type that the asset format writes for each field kind; 0 marks kinds that are not written.
char elementType(FieldKind kind)
{
    switch (kind) {
    case KFloat: case KVec2: case KVec3: case KVec4: case KQuat: case KMat4:
    case KMultiFloat: case KMultiVec2: case KMultiVec3: case KMultiVec4: return 'f';
    case KDouble: case KVec2d: case KVec3d: return 'd';
    case KInt: case KMultiInt: return 'i';
    case KUInt: case KMultiUInt: return 'u';
    case KInt64: return 'l';
    case KUInt64: return 'L';
    case KBool: return 'b';
    case KString: case KMultiString: return 's';
    default: return 0;
    }
}

size_t elementSize(char type)
{
    switch (type) {
    case 'f': case 'i': case 'u': return 4;
    case 'd': case 'l': case 'L': return 8;
    case 'b': return 1;
    default: return 0;
    }
}

std::string quote(const std::string& text)
{
    std::string out = "\"";
    for (char ch : text) {
        if (ch == '"' || ch == '\\') out += '\\';
        if (ch == '\n') { out += "\\n"; continue; }
        out += ch;
    }
    return out + "\"";
}

void writeEntity(Context* c, size_t id, std::ostringstream& out)
{
    Entity& e = c->entities[id];
    auto& types = componentTypes();
    out << "{\"template\":" << quote(e.templateName) << ",\"name\":" << quote(e.name) << ",\"components\":[";
    for (size_t i = 0; i < e.components.size(); ++i) out << (i ? "," : "") << quote(types[e.components[i]].name);
    out << "],\"fields\":{";
    bool first = true;
    for (auto& field : e.fields) {
        uint16_t type = field.first >> 16, index = field.first & 0xffff;
        char element = elementType(field.second.kind);
        if (!element || type >= types.size() || index >= types[type].fields.size()) continue;
        out << (first ? "" : ",") << quote(types[type].name + "." + types[type].fields[index]) << ":{\"kind\":" << field.second.kind << ",\"values\":[";
        first = false;
        if (element == 's') {
            for (size_t i = 0; i < field.second.strings.size(); ++i) out << (i ? "," : "") << quote(field.second.strings[i]);
        } else {
            const uint8_t* data = field.second.bytes.data();
            size_t size = elementSize(element);
            for (size_t i = 0; i * size < field.second.bytes.size(); ++i) {
                const uint8_t* p = data + i * size;
                out << (i ? "," : "");
                switch (element) {
                case 'f': { float v; std::memcpy(&v, p, 4); out << toText(v); break; }
                case 'd': { double v; std::memcpy(&v, p, 8); out << toText(v); break; }
                case 'i': { int32_t v; std::memcpy(&v, p, 4); out << v; break; }
                case 'u': { uint32_t v; std::memcpy(&v, p, 4); out << v; break; }
                case 'l': { int64_t v; std::memcpy(&v, p, 8); out << v; break; }
                case 'L': { uint64_t v; std::memcpy(&v, p, 8); out << v; break; }
                case 'b': out << (*p ? 1 : 0); break;
                }
            }
        }
        out << "]}";
    }
    out << "},\"children\":[";
    for (size_t i = 0; i < e.children.size(); ++i) {
        if (i) out << ",";
        writeEntity(c, e.children[i], out);
    }
    out << "]}";
}

std::string writeTree(Context* c, size_t root)
{
    std::ostringstream out;
    out << "{\"entities\":[";
    bool first = true;
    for (auto& e : c->entities) {
        bool wanted = root == NoId ? e.second.parent == NoId && !c->defaults.count(e.first) : e.first == root;
        if (!wanted) continue;
        if (!first) out << ",";
        first = false;
        writeEntity(c, e.first, out);
    }
    out << "]}\n";
    return out.str();
}

struct Json
{
    char type = 0; // 'n'umber, 's'tring, 'a'rray, 'o'bject, 'b'oolean, 'z' null
    double number = 0;
    std::string text;
    std::vector<Json> items;
    std::vector<std::pair<std::string, Json>> members;

    const Json* get(const std::string& name) const
    {
        for (auto& m : members) if (m.first == name) return &m.second;
        return nullptr;
    }
};

struct JsonParser
{
    const std::string& s;
    size_t i = 0;

    void fail() { throw std::runtime_error("malformed asset at offset " + std::to_string(i)); }
    void space() { while (i < s.size() && std::isspace((unsigned char)s[i])) ++i; }
    void expect(char ch) { space(); if (i >= s.size() || s[i] != ch) fail(); ++i; }

    std::string string()
    {
        expect('"');
        std::string out;
        while (i < s.size() && s[i] != '"') {
            if (s[i] == '\\') {
                if (++i >= s.size()) fail();
                out += s[i] == 'n' ? '\n' : s[i];
            } else {
                out += s[i];
            }
            ++i;
        }
        expect('"');
        return out;
    }

    Json value()
    {
        Json v;
        space();
        if (i >= s.size()) fail();
        char ch = s[i];
        if (ch == '{') {
            v.type = 'o';
            ++i;
            space();
            if (i < s.size() && s[i] == '}') { ++i; return v; }
            do {
                std::string name = string();
                expect(':');
                v.members.push_back({ name, value() });
                space();
            } while (i < s.size() && s[i] == ',' && ++i);
            expect('}');
        } else if (ch == '[') {
            v.type = 'a';
            ++i;
            space();
            if (i < s.size() && s[i] == ']') { ++i; return v; }
            do {
                v.items.push_back(value());
                space();
            } while (i < s.size() && s[i] == ',' && ++i);
            expect(']');
        } else if (ch == '"') {
            v.type = 's';
            v.text = string();
        } else if (s.compare(i, 4, "true") == 0 || s.compare(i, 5, "false") == 0) {
            v.type = 'b';
            v.number = s[i] == 't';
            i += s[i] == 't' ? 4 : 5;
        } else if (s.compare(i, 4, "null") == 0) {
            v.type = 'z';
            i += 4;
        } else {
            char* end = nullptr;
            v.type = 'n';
            v.number = std::strtod(s.c_str() + i, &end);
            if (end == s.c_str() + i) fail();
            i = end - s.c_str();
        }
        return v;
    }
};

Json parseJson(const std::string& text)
{
    JsonParser parser{ text };
    Json root = parser.value();
    parser.space();
    if (parser.i != text.size() || root.type != 'o') parser.fail();
    return root;
}

const Json& member(const Json& object, const char* name, char type)
{
    const Json* m = object.get(name);
    if (!m || m->type != type) throw std::runtime_error(std::string("asset entity lacks '") + name + "'");
    return *m;
}

size_t readEntity(void* context, const Json& object, size_t parent)
{
    if (object.type != 'o') throw std::runtime_error("asset entity is not an object");
    size_t id = newEntity(context, member(object, "template", 's').text, member(object, "name", 's').text);
    Entity& e = ctx(context)->entities[id];
    for (auto& component : member(object, "components", 'a').items) addComponent(e, typeId(component.text));
    for (auto& field : member(object, "fields", 'o').members) {
        size_t dot = field.first.find('.');
        if (dot == std::string::npos) throw std::runtime_error("asset field name lacks its component");
        uint16_t type = typeId(field.first.substr(0, dot));
        uint16_t index = fieldId(type, field.first.substr(dot + 1));
        FieldKind kind = (FieldKind)(int)member(field.second, "kind", 'n').number;
        char element = elementType(kind);
        FieldValue& value = e.fields[key(type, index)];
        value.kind = kind;
        for (auto& item : member(field.second, "values", 'a').items) {
            if (element == 's') { value.strings.push_back(item.text); continue; }
            uint8_t bytes[8];
            switch (element) {
            case 'f': { float v = (float)item.number; std::memcpy(bytes, &v, 4); break; }
            case 'd': { double v = item.number; std::memcpy(bytes, &v, 8); break; }
            case 'i': { int32_t v = (int32_t)item.number; std::memcpy(bytes, &v, 4); break; }
            case 'u': { uint32_t v = (uint32_t)item.number; std::memcpy(bytes, &v, 4); break; }
            case 'l': { int64_t v = (int64_t)item.number; std::memcpy(bytes, &v, 8); break; }
            case 'L': { uint64_t v = (uint64_t)item.number; std::memcpy(bytes, &v, 8); break; }
            case 'b': bytes[0] = item.number != 0; break;
            default: throw std::runtime_error("asset field of a kind that assets do not hold");
            }
            value.bytes.insert(value.bytes.end(), bytes, bytes + elementSize(element));
        }
    }
    if (parent != NoId) {
        ctx(context)->entities[parent].children.push_back(id);
        ctx(context)->entities[id].parent = parent;
    }
    for (auto& child : member(object, "children", 'a').items) readEntity(context, child, id);
    return id;
}

// Creates the entities of an asset under root (or as roots) and tells the C# side.
bool instantiate(void* context, const std::string& contents, size_t root, const std::string& source)
{
    if (root != NoId && !find(context, root)) {
        logMessage(Error, "Asset root entity does not exist: " + source);
        return false;
    }
    try {
        Json asset = parseJson(contents);
        for (auto& entity : member(asset, "entities", 'a').items) readEntity(context, entity, root);
    } catch (const std::exception& e) {
        logMessage(Error, "Could not load asset " + source + ": " + e.what());
        return false;
    }
    if (root != NoId) fireHierarchyChange(context, root);
    return true;
}

bool writeFile(const std::string& path, const std::string& contents)
{
    FILE* file = std::fopen(path.c_str(), "wb");
    if (!file) {
        logMessage(Error, "Could not write file: " + path);
        return false;
    }
    std::fwrite(contents.data(), 1, contents.size(), file);
    std::fclose(file);
    return true;
}

// ---- Bounds and picking -------------------------------------------------------------------------------

struct Box { Vec3 min, max; bool empty; };

Vec3 transformPoint(const Mat4& m, Vec3 p)
{
    return { m.m[0] * p.x + m.m[4] * p.y + m.m[8] * p.z + m.m[12],
             m.m[1] * p.x + m.m[5] * p.y + m.m[9] * p.z + m.m[13],
             m.m[2] * p.x + m.m[6] * p.y + m.m[10] * p.z + m.m[14] };
}

void grow(Box& box, Vec3 p)
{
    if (box.empty) { box.min = box.max = p; box.empty = false; return; }
    box.min = { std::min(box.min.x, p.x), std::min(box.min.y, p.y), std::min(box.min.z, p.z) };
    box.max = { std::max(box.max.x, p.x), std::max(box.max.y, p.y), std::max(box.max.z, p.z) };
}

// World box of an entity: its MeshGeneratorComponent size around its origin, or the origin alone.
Box entityBox(void* context, size_t id)
{
    Box box = { {}, {}, true };
    Mat4 world = worldTransform(context, id);
    Vec3 size = fieldOf<Vec3>(context, id, "MeshGeneratorComponent", "size");
    for (int corner = 0; corner < 8; ++corner) {
        Vec3 local = { (corner & 1 ? 0.5f : -0.5f) * size.x, (corner & 2 ? 0.5f : -0.5f) * size.y, (corner & 4 ? 0.5f : -0.5f) * size.z };
        grow(box, transformPoint(world, local));
    }
    return box;
}

void treeBox(void* context, size_t id, Box& box)
{
    Entity* e = find(context, id);
    if (!e) return;
    Box own = entityBox(context, id);
    grow(box, own.min);
    grow(box, own.max);
    for (size_t child : e->children) treeBox(context, child, box);
}

bool pickable(void* context, size_t id)
{
    for (size_t current = id; current != NoId; current = find(context, current)->parent) {
        if (!fieldOf<bool>(context, current, "SceneComponent", "visible")) return false;
    }
    return fieldOf<bool>(context, id, "SceneComponent", "pickable");
}

// Distance along the ray to the box, or -1 when the ray misses it.
float rayBox(Vec3 origin, Vec3 dir, const Box& box, float radius)
{
    float o[3] = { origin.x, origin.y, origin.z }, d[3] = { dir.x, dir.y, dir.z };
    float lo[3] = { box.min.x - radius, box.min.y - radius, box.min.z - radius };
    float hi[3] = { box.max.x + radius, box.max.y + radius, box.max.z + radius };
    float tmin = 0, tmax = INFINITY;
    for (int a = 0; a < 3; ++a) {
        if (std::fabs(d[a]) < 1e-12f) {
            if (o[a] < lo[a] || o[a] > hi[a]) return -1;
            continue;
        }
        float t1 = (lo[a] - o[a]) / d[a], t2 = (hi[a] - o[a]) / d[a];
        tmin = std::max(tmin, std::min(t1, t2));
        tmax = std::min(tmax, std::max(t1, t2));
    }
    return tmin <= tmax ? tmin : -1;
}

Vec3 normalized(Vec3 v)
{
    float length = std::sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
    return length > 0 ? Vec3{ v.x / length, v.y / length, v.z / length } : v;
}

} // namespace

// ---- Static and context -------------------------------------------------------------------------

EXPORT size_t getNoInternalIdValue() { return NoId; }

EXPORT void initializeStatic() {}

EXPORT void setLoggerCallback(LoggerCallback cb) { loggerCallback = cb; }

EXPORT void setFileLineLoggerCallback(FileLineLoggerCallback cb) { fileLineLoggerCallback = cb; }

EXPORT void setupContext(void* context) { createDefaults(context); }

EXPORT void* initializeContext(void* /*handle*/, int width, int height, const char** variables, int count)
{
    Context* c = new Context();
    c->width = width;
    c->height = height;
    for (int i = 0; i + 1 < count; i += 2) c->variables[variables[i]] = variables[i + 1];
    createDefaults(c);
    return c;
}

EXPORT void updateWindow(void* context, const int* rect, const float* /*scale*/)
{
    if (context && rect) { ctx(context)->width = rect[2]; ctx(context)->height = rect[3]; }
}

EXPORT void initializeWindow(void* context, void* /*handle*/, const int* rect, const float* scale) { updateWindow(context, rect, scale); }

EXPORT void destroyContext(void* context) { delete ctx(context); }

EXPORT void clearContext(void* context)
{
    while (!ctx(context)->entities.empty()) removeEntity(context, ctx(context)->entities.begin()->first);
    ctx(context)->defaults.clear();
    ctx(context)->resources.clear();
}

EXPORT void* getSharedSurface(void*) { return nullptr; }

EXPORT const char* getLicenseText(void*) { return nullptr; }

EXPORT bool loadExtensionModule(const char* name)
{
    logMessage(Error, std::string("Extension module not available in the stand-in: ") + name);
    return false;
}

EXPORT bool checkExtension(const char*) { return false; }

EXPORT void* getExtensionSymbol(const char*, const char*) { return nullptr; }

EXPORT void setUpdateCallback(void* context, NeedsUpdateCallback cb, void* data)
{
    ctx(context)->updateCallback = cb;
    ctx(context)->updateData = data;
}

EXPORT int setReadbackCallback(void* context, ReadbackCallback cb)
{
    ctx(context)->readbackCallback = cb;
    return 0;
}

EXPORT void setHierarchyChangeCallback(void* context, HierarchyChangeCallback cb) { ctx(context)->hierarchyCallback = cb; }

// ---- Variables (stored as text) -----------------------------------------------------------------

EXPORT void setVariable(void* context, const char* name, const char* value) { ctx(context)->variables[name] = value ? value : ""; }
EXPORT void setBoolVariable(void* context, const char* name, int32_t value) { ctx(context)->variables[name] = value ? "true" : "false"; }
EXPORT void setIntVariable(void* context, const char* name, int value) { ctx(context)->variables[name] = std::to_string(value); }
EXPORT void setFloatVariable(void* context, const char* name, float value) { ctx(context)->variables[name] = toText(value); }
EXPORT void setDoubleVariable(void* context, const char* name, double value) { ctx(context)->variables[name] = toText(value); }

EXPORT const char* getVariable(void* context, const char* name)
{
    auto& vars = ctx(context)->variables;
    auto it = vars.find(name);
    return it == vars.end() ? "" : it->second.c_str();
}

EXPORT int32_t getBoolVariable(void* context, const char* name)
{
    std::string v = getVariable(context, name);
    return v == "true" || v == "1";
}

EXPORT int getIntVariable(void* context, const char* name) { return std::atoi(getVariable(context, name)); }
EXPORT float getFloatVariable(void* context, const char* name) { return std::strtof(getVariable(context, name), nullptr); }
EXPORT double getDoubleVariable(void* context, const char* name) { return std::strtod(getVariable(context, name), nullptr); }

// ---- Entities -----------------------------------------------------------------------------------

EXPORT size_t createEntity(void* context, const char* entityType)
{
    if (!context) return NoId;
    return newEntity(context, entityType ? entityType : "");
}

EXPORT void destroyEntity(void* context, size_t id) { removeEntity(context, id); }

EXPORT void addChildEntity(void* context, size_t parentId, size_t childId)
{
    Entity* p = find(context, parentId);
    Entity* c = find(context, childId);
    if (!p || !c || parentId == childId) return;
    detach(context, childId);
    p->children.push_back(childId);
    c->parent = parentId;
}

EXPORT void removeChildEntity(void* context, size_t parentId, size_t childId)
{
    Entity* c = find(context, childId);
    if (c && c->parent == parentId) detach(context, childId);
}

EXPORT void addComponent(void* context, size_t id, uint16_t component)
{
    Entity* e = find(context, id);
    if (!e) return;
    bool added = std::find(e->components.begin(), e->components.end(), component) == e->components.end();
    addComponent(*e, component);
    auto& types = componentTypes();
    if (added && component < types.size() && ctx(context)->dynamicTypes.count(types[component].name)) {
        ctx(context)->queuedMessages.push_back({ id, component, messageId(context, "Initialize") });
        if (ctx(context)->updateCallback) ctx(context)->updateCallback(ctx(context)->updateData);
    }
}

EXPORT void removeComponent(void* context, size_t id, uint16_t component)
{
    Entity* e = find(context, id);
    if (!e) return;
    e->components.erase(std::remove(e->components.begin(), e->components.end(), component), e->components.end());
    deliver(context, id, messageId(context, "Cleanup"), nullptr, component);
    e->messageCallbacks.erase(std::remove_if(e->messageCallbacks.begin(), e->messageCallbacks.end(),
        [&](const std::pair<uint16_t, MessageCallback>& cb) { return cb.first == component; }), e->messageCallbacks.end());
}

EXPORT size_t getEntityId(void* context, const char* name)
{
    if (!context || !name) return NoId;
    for (auto& e : ctx(context)->entities)
        if (e.second.name == name) return e.first;
    return NoId;
}

EXPORT const char* getEntityTemplate(void* context, size_t id)
{
    Entity* e = find(context, id);
    return e ? e->templateName.c_str() : nullptr;
}

EXPORT void setEntityName(void* context, size_t id, const char* name)
{
    Entity* e = find(context, id);
    if (e) e->name = name ? name : "";
}

EXPORT const char* getEntityName(void* context, size_t id)
{
    Entity* e = find(context, id);
    return e ? e->name.c_str() : nullptr;
}

EXPORT size_t getEntityParent(void* context, size_t id)
{
    Entity* e = find(context, id);
    return e ? e->parent : NoId;
}

EXPORT int getChildren(void* context, size_t id, size_t* ids, int count)
{
    Entity* e = find(context, id);
    if (!e) return 0;
    for (int i = 0; ids && i < count && i < (int)e->children.size(); ++i) ids[i] = e->children[i];
    return (int)e->children.size();
}

EXPORT int getComponents(void* context, size_t id, uint16_t* ids)
{
    Entity* e = find(context, id);
    if (!e) return 0;
    int n = (int)std::min<size_t>(e->components.size(), 256);
    for (int i = 0; i < n; ++i) ids[i] = e->components[i];
    return n;
}

// ---- Component types and fields -----------------------------------------------------------------

EXPORT uint16_t getComponentTypeId(const char* name) { return typeId(name); }

EXPORT uint16_t getFieldId(uint16_t component, const char* name) { return fieldId(component, name); }

#define SCALAR_FIELD(Name, Type, Kind)                                                                   \
    EXPORT void set##Name##Field(void* c, size_t e, uint16_t comp, uint16_t f, Type value)            \
    { setBytes(c, e, comp, f, Kind, &value, sizeof(Type)); }                                           \
    EXPORT Type get##Name##Field(void* c, size_t e, uint16_t comp, uint16_t f)                         \
    { Type value; getBytes(c, e, comp, f, &value, sizeof(Type)); return value; }

#define STRUCT_FIELD(Name, Floats, Type, Kind)                                                          \
    EXPORT void set##Name##Field(void* c, size_t e, uint16_t comp, uint16_t f, const Type* value)     \
    { setBytes(c, e, comp, f, Kind, value, sizeof(Type) * Floats); }                                   \
    EXPORT void get##Name##Field(void* c, size_t e, uint16_t comp, uint16_t f, Type* value)           \
    { getBytes(c, e, comp, f, value, sizeof(Type) * Floats); }

#define MULTI_FIELD(Name, Type, Size, Kind)                                                              \
    EXPORT void setMulti##Name##Field(void* c, size_t e, uint16_t comp, uint16_t f, const Type* values, int count) \
    { setBytes(c, e, comp, f, Kind, values, (size_t)count * Size); }                                    \
    EXPORT int getMulti##Name##Field(void* c, size_t e, uint16_t comp, uint16_t f, Type* values, int capacity) \
    {                                                                                                     \
        const FieldValue* v = getValue(c, e, comp, f);                                                   \
        int count = v ? (int)(v->bytes.size() / Size) : 0;                                                \
        if (values && v) std::memcpy(values, v->bytes.data(), (size_t)std::min(count, capacity) * Size);        \
        return count;                                                                                     \
    }

SCALAR_FIELD(Float, float, KFloat)
SCALAR_FIELD(Double, double, KDouble)
SCALAR_FIELD(Integer, int32_t, KInt)
SCALAR_FIELD(UInteger, uint32_t, KUInt)
SCALAR_FIELD(Int64, int64_t, KInt64)
SCALAR_FIELD(UInt64, uint64_t, KUInt64)
SCALAR_FIELD(Bool, bool, KBool)
SCALAR_FIELD(Entity, size_t, KEntity)
STRUCT_FIELD(Vector2, 2, float, KVec2)
STRUCT_FIELD(Vector3, 3, float, KVec3)
STRUCT_FIELD(Vector4, 4, float, KVec4)
STRUCT_FIELD(Quaternion, 4, float, KQuat)
STRUCT_FIELD(Matrix, 16, float, KMat4)
STRUCT_FIELD(Vector2d, 2, double, KVec2d)
STRUCT_FIELD(Vector3d, 3, double, KVec3d)
MULTI_FIELD(Float, float, 4, KMultiFloat)
MULTI_FIELD(Integer, int32_t, 4, KMultiInt)
MULTI_FIELD(UInteger, uint32_t, 4, KMultiUInt)
MULTI_FIELD(Vector2, float, 8, KMultiVec2)
MULTI_FIELD(Vector3, float, 12, KMultiVec3)
MULTI_FIELD(Vector4, float, 16, KMultiVec4)
MULTI_FIELD(Entity, size_t, sizeof(size_t), KMultiEntity)

EXPORT void setStringField(void* c, size_t e, uint16_t comp, uint16_t f, const char* value)
{
    setBytes(c, e, comp, f, KString, nullptr, 0);
    Entity* entity = find(c, e);
    if (entity && f != NoField) entity->fields[key(comp, f)].strings = { value ? value : "" };
}

EXPORT const char* getStringField(void* c, size_t e, uint16_t comp, uint16_t f)
{
    const FieldValue* v = getValue(c, e, comp, f);
    return v && !v->strings.empty() ? v->strings[0].c_str() : "";
}

EXPORT void setMultiStringField(void* c, size_t e, uint16_t comp, uint16_t f, const char** values, int count)
{
    setBytes(c, e, comp, f, KMultiString, nullptr, 0);
    Entity* entity = find(c, e);
    if (!entity || f == NoField) return;
    auto& strings = entity->fields[key(comp, f)].strings;
    for (int i = 0; i < count; ++i) strings.push_back(values[i] ? values[i] : "");
}

EXPORT int getMultiStringField(void* c, size_t e, uint16_t comp, uint16_t f, const char** values, int capacity)
{
    const FieldValue* v = getValue(c, e, comp, f);
    int count = v ? (int)v->strings.size() : 0;
    for (int i = 0; values && i < count && i < capacity; ++i) values[i] = v->strings[i].c_str();
    return count;
}

#define RESOURCE_FIELD(Name)                                                                             \
    EXPORT void set##Name##Field(void* c, size_t e, uint16_t comp, uint16_t f, int32_t id)            \
    { setBytes(c, e, comp, f, KResource, &id, sizeof(id)); }

RESOURCE_FIELD(Texture)
RESOURCE_FIELD(Model)
RESOURCE_FIELD(Buffer)
RESOURCE_FIELD(Mesh)
RESOURCE_FIELD(MaterialInstance)

EXPORT int32_t getResourceField(void* c, size_t e, uint16_t comp, uint16_t f)
{
    const FieldValue* v = getValue(c, e, comp, f);
    int32_t id = -1;
    if (v && v->bytes.size() >= sizeof(id)) std::memcpy(&id, v->bytes.data(), sizeof(id));
    return id;
}

EXPORT void setMaterialInstanceArrayField(void* c, size_t e, uint16_t comp, uint16_t f, int32_t id, int index)
{
    Entity* entity = find(c, e);
    if (!entity || f == NoField || index < 0 || index >= 16) return;
    FieldValue& v = entity->fields[key(comp, f)];
    if (v.kind != KResourceArray || v.bytes.size() != 16 * sizeof(int32_t)) {
        std::vector<int32_t> none(16, -1);
        v.kind = KResourceArray;
        v.bytes.assign((uint8_t*)none.data(), (uint8_t*)(none.data() + 16));
    }
    std::memcpy(v.bytes.data() + index * sizeof(int32_t), &id, sizeof(id));
}

EXPORT int32_t getMaterialInstanceArrayField(void* c, size_t e, uint16_t comp, uint16_t f, int index)
{
    const FieldValue* v = getValue(c, e, comp, f);
    int32_t id = -1;
    if (v && index >= 0 && (size_t)(index + 1) * sizeof(id) <= v->bytes.size()) std::memcpy(&id, v->bytes.data() + index * sizeof(id), sizeof(id));
    return id;
}


EXPORT void setAssetField(void* c, size_t e, uint16_t comp, uint16_t f, int32_t id)
{
    setBytes(c, e, comp, f, KResource, &id, sizeof(id));
    auto& types = componentTypes();
    Entity* entity = find(c, e);
    if (!entity || comp >= types.size() || types[comp].name != "AssetComponent" || f != fieldId(comp, "asset")) return;
    // The entities of the asset set before are replaced by those of this one.
    std::vector<size_t> made;
    made.swap(entity->assetEntities);
    for (size_t old : made) removeEntity(c, old);
    if (!made.empty()) fireHierarchyChange(c, e);
    auto resource = ctx(c)->resources.find(id);
    if (resource == ctx(c)->resources.end() || resource->second.kind != "asset") return;
    std::vector<size_t> before = entity->children;
    instantiate(c, std::string(resource->second.bytes.begin(), resource->second.bytes.end()), e, resource->second.path);
    for (size_t child : entity->children)
        if (std::find(before.begin(), before.end(), child) == before.end()) entity->assetEntities.push_back(child);
}

// ---- Resources --------------------------------------------------------------------------------------

EXPORT void addSearchPath(void* context, const char* path) { ctx(context)->searchPaths.push_back(path); }

EXPORT void registerResource(void* context, const char* key, const char* value) { ctx(context)->registered[key] = value; }

EXPORT void purgeResource(void* context, const char* path)
{
    auto& resources = ctx(context)->resources;
    for (auto it = resources.begin(); it != resources.end();)
        it = it->second.path == path ? resources.erase(it) : std::next(it);
}

int loadFile(void* context, int id, const char* kind, const char* path)
{
    Resource resource;
    std::string contents;
    if (!readResource(ctx(context), path, contents)) return -1;
    resource.kind = kind;
    resource.path = path;
    resource.bytes.assign(contents.begin(), contents.end());
    return storeResource(ctx(context), id, std::move(resource));
}

EXPORT int loadTexture(void* context, int id, const char* path, int) { return loadFile(context, id, "texture", path); }

EXPORT int loadModel(void* context, int id, const char* path, int) { return loadFile(context, id, "model", path); }

EXPORT int loadMaterial(void* context, const char* path) { return loadFile(context, -1, "material", path); }

EXPORT int loadAssetResource(void* context, const char* path, int)
{
    int id = loadFile(context, -1, "asset", path);
    Resource* asset = id < 0 ? nullptr : &ctx(context)->resources[id];
    if (asset) {
        try {
            parseJson(std::string(asset->bytes.begin(), asset->bytes.end()));
        } catch (const std::exception& e) {
            logMessage(Error, std::string("Could not load asset ") + path + ": " + e.what());
            ctx(context)->resources.erase(id);
            return -1;
        }
    }
    return id;
}

EXPORT int loadTextureData(void* context, int id, const void* data, int size, int format, int width, int height, int stride, int)
{
    int rowSize = width * bytesPerPixel(format);
    if (stride == 0) stride = rowSize;
    if (width <= 0 || height <= 0 || rowSize == 0 || stride < rowSize || !data || (size >= 0 && size < stride * height)) {
        logMessage(Error, "Texture data does not match its format and size.");
        return -1;
    }
    Resource texture;
    texture.kind = "texture";
    for (int row = 0; row < height; ++row) {
        const uint8_t* start = (const uint8_t*)data + (size_t)row * stride;
        texture.bytes.insert(texture.bytes.end(), start, start + rowSize);
    }
    return storeResource(ctx(context), id, std::move(texture));
}

EXPORT int loadBuffer(void* context, int size)
{
    if (size < 0) return -1;
    Resource buffer;
    buffer.kind = "buffer";
    buffer.bytes.assign((size_t)size, 0);
    return storeResource(ctx(context), -1, std::move(buffer));
}

EXPORT void* getBufferData(void* context, int id)
{
    auto it = ctx(context)->resources.find(id);
    return it == ctx(context)->resources.end() || it->second.kind != "buffer" ? nullptr : it->second.bytes.data();
}

EXPORT int loadMesh(void* context)
{
    Resource mesh;
    mesh.kind = "mesh";
    return storeResource(ctx(context), -1, std::move(mesh));
}

EXPORT int createMaterial(void* context, const char* name)
{
    Resource material;
    material.kind = "material";
    material.path = name;
    return storeResource(ctx(context), -1, std::move(material));
}

EXPORT int loadMaterialInstance(void* context, int)
{
    Resource instance;
    instance.kind = "materialInstance";
    return storeResource(ctx(context), -1, std::move(instance));
}

// ---- Assets and scenes --------------------------------------------------------------------------------

EXPORT bool loadPermutations(void* context, const char* fileName)
{
    std::string contents;
    if (!readResource(ctx(context), fileName, contents)) return false;
    ctx(context)->variables["permutations"] = contents;
    return true;
}

EXPORT bool loadAsset(void* context, const char* fileName, size_t root, int)
{
    std::string contents;
    return readResource(ctx(context), fileName, contents) && instantiate(context, contents, root, fileName);
}

EXPORT bool loadAssetFromString(void* context, const char* contents, size_t root, int)
{
    return instantiate(context, contents ? contents : "", root, "from string");
}

EXPORT bool loadScene(void* context, const char* fileName, int flags) { return loadAsset(context, fileName, NoId, flags); }

EXPORT bool writeAsset(void* context, const char* fileName, size_t root, int)
{
    if (root != NoId && !find(context, root)) return false;
    return writeFile(fileName, writeTree(ctx(context), root));
}

EXPORT bool writeModel(void* context, const char* fileName, size_t root) { return writeAsset(context, fileName, root, 0); }


// ---- Bounds, picking and measurements ----------------------------------------------------------------

EXPORT bool getBoundingBox(void* context, size_t id, Vec3* minMax)
{
    Box result = { {}, {}, true };
    treeBox(context, id, result);
    if (result.empty) return false;
    minMax[0] = result.min;
    minMax[1] = result.max;
    return true;
}

EXPORT void getScreenRay(void* context, size_t camera, float x, float y, Vec3* origin, Vec3* direction)
{
    Context* c = ctx(context);
    float aspect = c->height > 0 ? (float)c->width / c->height : 1.0f;
    float nx = c->width > 0 ? 2 * x / c->width - 1 : 0, ny = c->height > 0 ? 1 - 2 * y / c->height : 0;
    Vec3 localOrigin = { 0, 0, 0 }, localTarget;
    if (fieldOf<int32_t>(context, camera, "CameraComponent", "projectionMode") == 1) {
        float h = fieldOf<float>(context, camera, "CameraComponent", "orthoHeight") / 2;
        localOrigin = { nx * h * aspect, ny * h, 0 };
        localTarget = { localOrigin.x, localOrigin.y, -1 };
    } else {
        float t = std::tan(fieldOf<float>(context, camera, "CameraComponent", "fieldOfView") / 2);
        localTarget = { nx * t * aspect, ny * t, -1 };
    }
    Mat4 world = worldTransform(context, camera);
    *origin = transformPoint(world, localOrigin);
    Vec3 target = transformPoint(world, localTarget);
    *direction = normalized({ target.x - origin->x, target.y - origin->y, target.z - origin->z });
}

EXPORT int pickRay(void* context, const Vec3* origin, const Vec3* direction, float length, float radius,
                   size_t* ids, Vec3* positions, int capacity)
{
    Vec3 dir = normalized(*direction);
    std::vector<std::pair<float, size_t>> hits;
    for (auto& e : ctx(context)->entities) {
        if (ctx(context)->defaults.count(e.first) || !hasComponent(e.second, "SceneComponent") || !pickable(context, e.first)) continue;
        Box box = entityBox(context, e.first);
        bool flat = box.min.x == box.max.x && box.min.y == box.max.y && box.min.z == box.max.z;
        if (flat && radius <= 0) continue;
        float t = rayBox(*origin, dir, box, radius);
        if (t >= 0 && (length <= 0 || t <= length)) hits.push_back({ t, e.first });
    }
    std::sort(hits.begin(), hits.end());
    int n = std::min((int)hits.size(), capacity);
    for (int i = 0; i < n; ++i) {
        ids[i] = hits[i].second;
        positions[i] = { origin->x + dir.x * hits[i].first, origin->y + dir.y * hits[i].first, origin->z + dir.z * hits[i].first };
    }
    return n;
}

EXPORT float getClosestPoints(void* context, size_t a, size_t b, Vec3* pointA, Vec3* pointB)
{
    Box boxA = entityBox(context, a), boxB = entityBox(context, b);
    float* pa = &pointA->x;
    float* pb = &pointB->x;
    const float* minA = &boxA.min.x; const float* maxA = &boxA.max.x;
    const float* minB = &boxB.min.x; const float* maxB = &boxB.max.x;
    float squared = 0;
    for (int axis = 0; axis < 3; ++axis) {
        if (maxA[axis] < minB[axis]) { pa[axis] = maxA[axis]; pb[axis] = minB[axis]; }
        else if (maxB[axis] < minA[axis]) { pa[axis] = minA[axis]; pb[axis] = maxB[axis]; }
        else pa[axis] = pb[axis] = (std::max(minA[axis], minB[axis]) + std::min(maxA[axis], maxB[axis])) / 2;
        squared += (pa[axis] - pb[axis]) * (pa[axis] - pb[axis]);
    }
    return std::sqrt(squared);
}

EXPORT float getTrajectoryDepth(void* context, size_t id, const Vec3* point)
{
    uint16_t type = typeId("TrajectoryComponent");
    const FieldValue* positions = getValue(context, id, type, fieldId(type, "positions"));
    const FieldValue* depths = getValue(context, id, type, fieldId(type, "indexes"));
    if (!positions || !depths) return 0;
    size_t count = std::min(positions->bytes.size() / sizeof(Vec3), depths->bytes.size() / sizeof(float));
    const Vec3* p = (const Vec3*)positions->bytes.data();
    const float* md = (const float*)depths->bytes.data();
    Mat4 world = worldTransform(context, id);
    float best = INFINITY, depth = count ? md[0] : 0;
    for (size_t i = 0; i + 1 < count; ++i) {
        Vec3 a = transformPoint(world, p[i]), b = transformPoint(world, p[i + 1]);
        Vec3 ab = { b.x - a.x, b.y - a.y, b.z - a.z }, ap = { point->x - a.x, point->y - a.y, point->z - a.z };
        float lengthSquared = ab.x * ab.x + ab.y * ab.y + ab.z * ab.z;
        float t = lengthSquared > 0 ? std::clamp((ap.x * ab.x + ap.y * ab.y + ap.z * ab.z) / lengthSquared, 0.0f, 1.0f) : 0;
        Vec3 q = { a.x + ab.x * t - point->x, a.y + ab.y * t - point->y, a.z + ab.z * t - point->z };
        float distance = q.x * q.x + q.y * q.y + q.z * q.z;
        if (distance < best) { best = distance; depth = md[i] + (md[i + 1] - md[i]) * t; }
    }
    return depth;
}

// ---- Transforms and visibility ------------------------------------------------------------------

EXPORT void getLocalTransform(void* context, size_t id, Mat4* value) { *value = localTransform(context, id); }

EXPORT void getWorldTransform(void* context, size_t id, Mat4* value) { *value = worldTransform(context, id); }

EXPORT void getViewMatrix(void* context, size_t id, Mat4* value) { *value = inverse(worldTransform(context, id)); }

EXPORT void getProjectionMatrix(void* context, size_t id, Mat4* value)
{
    Context* c = ctx(context);
    float aspect = c->height > 0 ? (float)c->width / c->height : 1.0f;
    float n = fieldOf<float>(context, id, "CameraComponent", "nearDistance");
    float f = fieldOf<float>(context, id, "CameraComponent", "farDistance");
    Mat4 r = {};
    if (fieldOf<int32_t>(context, id, "CameraComponent", "projectionMode") == 1) {
        float h = fieldOf<float>(context, id, "CameraComponent", "orthoHeight");
        r.m[0] = 2 / (h * aspect);
        r.m[5] = 2 / h;
        r.m[10] = -2 / (f - n);
        r.m[14] = -(f + n) / (f - n);
        r.m[15] = 1;
    } else {
        float t = 1 / std::tan(fieldOf<float>(context, id, "CameraComponent", "fieldOfView") / 2);
        r.m[0] = t / aspect;
        r.m[5] = t;
        r.m[10] = -(f + n) / (f - n);
        r.m[11] = -1;
        r.m[14] = -2 * f * n / (f - n);
    }
    *value = r;
}

EXPORT bool getVisibility(void* context, size_t id, int mask)
{
    for (size_t current = id; current != NoId;) {
        Entity* e = find(context, current);
        if (!e) return false;
        if (!fieldOf<bool>(context, current, "SceneComponent", "visible")) return false;
        current = e->parent;
    }
    return (fieldOf<int32_t>(context, id, "RenderComponent", "layer") & mask) != 0;
}

// ---- Messages and dynamic components ------------------------------------------------------------

EXPORT void registerDynamicType(void* context, const char* name, uint64_t)
{
    typeId(name);
    ctx(context)->dynamicTypes.insert(name);
}

EXPORT void registerMessageCallback(void* context, size_t id, uint16_t component, MessageCallback cb)
{
    Entity* e = find(context, id);
    if (e) e->messageCallbacks.push_back({ component, cb });
}

EXPORT int getMessageId(void* context, const char* name) { return messageId(context, name); }

EXPORT void sendMessage(void* context, size_t id, const char* message, void* arg)
{
    deliver(context, id, messageId(context, message), arg);
}

// ---- Input ----------------------------------------------------------------------------------------

EXPORT void addInputActionMapping(void* context, const char* name, const char* device, const char* action)
{
    ctx(context)->actions.push_back({ name, device, action, 1 });
}

EXPORT void addInputAxisMapping(void* context, const char* name, const char* device, const char* axis, float scale)
{
    ctx(context)->axes.push_back({ name, device, axis, scale });
}

EXPORT bool getInputAction(void* context, const char* name)
{
    Context* c = ctx(context);
    for (auto& m : c->actions)
        if (m.name == name && c->pressed.count(m.device + "." + m.input)) return true;
    return false;
}

EXPORT float getInputAxis(void* context, const char* name) { return axisValue(ctx(context), name); }

EXPORT float inputTriggerPointerPress(void* context, size_t, uint32_t, size_t, uint32_t button, int, int, double)
{
    ctx(context)->pressed.insert("Mouse." + buttonName(button));
    return 0;
}

EXPORT float inputTriggerPointerRelease(void* context, size_t, uint32_t, size_t, uint32_t button, int, int, double)
{
    ctx(context)->pressed.erase("Mouse." + buttonName(button));
    return 0;
}

EXPORT float inputTriggerPointerMove(void*, size_t, uint32_t, size_t, int, int, double) { return 0; }

EXPORT float inputTriggerMouseWheel(void* context, size_t, int delta, double)
{
    ctx(context)->wheel += (float)delta;
    return 0;
}

EXPORT float inputTriggerKeyDown(void* context, size_t, uint32_t key, double)
{
    ctx(context)->pressed.insert("Keyboard." + keyName(key));
    return 0;
}

EXPORT float inputTriggerKeyUp(void* context, size_t, uint32_t key, double)
{
    ctx(context)->pressed.erase("Keyboard." + keyName(key));
    return 0;
}

EXPORT float inputTriggerKeyChar(void*, size_t, const char*, double) { return 0; }

// ---- Render ----------------------------------------------------------------------------------------

EXPORT void resize(void* context, int width, int height)
{
    ctx(context)->width = width;
    ctx(context)->height = height;
}

EXPORT void setBackgroundColor(void*, const float*) {}

EXPORT bool render(void* context)
{
    Context* c = ctx(context);
    auto queued = c->queuedMessages;
    c->queuedMessages.clear();
    for (auto& m : queued) deliver(context, std::get<0>(m), std::get<2>(m), nullptr, std::get<1>(m));
    broadcast(context, messageId(context, "Update"), 0);
    broadcast(context, messageId(context, "PostUpdate"), 0);
    c->wheel = 0;
    return false;
}

// ---- Debug ------------------------------------------------------------------------------------------

EXPORT void enableExecutionChecks(void*, bool) {}
EXPORT void setMiniDumpPath(void*, const char*) {}
EXPORT void setMiniDumpName(void*, const char*) {}
EXPORT void triggerAccessViolation(void*) { logMessage(Error, "triggerAccessViolation is not carried out by the stand-in."); }
