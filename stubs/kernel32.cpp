// Stand-in for KERNEL32's GetPrivateProfileStringW and WritePrivateProfileStringW, built as
// libKERNEL32.DLL.so so that MacRegisterIni's DllImport finds it on Linux. Strings arrive as
// UTF-16; the INI file is UTF-8. Section and key names match without regard to case.
#include <codecvt>
#include <fstream>
#include <locale>
#include <string>
#include <vector>
#include <strings.h>
using namespace std;

static wstring_convert<codecvt_utf8_utf16<char16_t>, char16_t> utf;

static string trim(const string& s)
{
    size_t b = s.find_first_not_of(" \t\r"), e = s.find_last_not_of(" \t\r");
    return b == string::npos ? "" : s.substr(b, e - b + 1);
}

static vector<string> readLines(const string& file)
{
    ifstream in(file);
    vector<string> lines;
    for (string line; getline(in, line);) lines.push_back(line);
    return lines;
}

// Returns the index of the key's line in the section, else -1; end is set to the index after the
// section's last non-blank line, or -1 when the section is absent.
static int find(const vector<string>& lines, const string& section, const string& key, int& end)
{
    end = -1;
    for (int i = 0; i < (int)lines.size(); i++)
    {
        string t = trim(lines[i]);
        if (t[0] == '[')
        {
            if (end >= 0) return -1;
            if (!strcasecmp(t.substr(1, t.find(']') - 1).c_str(), section.c_str())) end = i + 1;
        }
        else if (end >= 0 && !t.empty())
        {
            end = i + 1;
            size_t eq = t.find('=');
            if (eq != string::npos && !strcasecmp(trim(t.substr(0, eq)).c_str(), key.c_str())) return i;
        }
    }
    return -1;
}

extern "C" int GetPrivateProfileStringW(const char16_t* app, const char16_t* key, const char16_t* def, char16_t* result, int size, const char16_t* file)
{
    vector<string> lines = readLines(utf.to_bytes(file));
    int end, i = find(lines, utf.to_bytes(app), utf.to_bytes(key), end);
    u16string value = i < 0 ? u16string(def) : utf.from_bytes(trim(lines[i].substr(lines[i].find('=') + 1)));
    int n = min((int)value.size(), size - 1);
    value.copy(result, n);
    result[n] = 0;
    return n;
}

extern "C" int WritePrivateProfileStringW(const char16_t* app, const char16_t* key, const char16_t* value, const char16_t* file)
{
    string name = utf.to_bytes(file), section = utf.to_bytes(app), entry = utf.to_bytes(key) + "=" + utf.to_bytes(value);
    vector<string> lines = readLines(name);
    int end, i = find(lines, section, utf.to_bytes(key), end);
    if (i >= 0) lines[i] = entry;
    else if (end >= 0) lines.insert(lines.begin() + end, entry);
    else lines.insert(lines.end(), {"[" + section + "]", entry});
    ofstream out(name);
    for (const string& line : lines) out << line << "\n";
    return out.good();
}
