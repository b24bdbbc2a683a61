/*
 * xUnit tests of MacRegisterIni against the real INI file in the common application data folder,
 * covering header creation, in-place replacement and appending, case-insensitive lookup, defaults,
 * and opening the file.
 */
using System;
using System.IO;
using MacRegister;
using Xunit;

public class MacRegisterIniTests
{
    static readonly string iniFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TELLERA", "MacRegister", "MacRegister.ini");

    public MacRegisterIniTests()
    {
        // xUnit builds a new instance per test, so each test starts without the file.
        File.Delete(iniFileName);
    }

    [Fact]
    public void ConstructorCreatesHeaderAndLeavesExistingFile()
    {
        new MacRegisterIni();
        Assert.Equal("# INI File for MacRegister MMXI\n", File.ReadAllText(iniFileName));
        File.WriteAllText(iniFileName, "[A]\nb=c\n");
        new MacRegisterIni();
        Assert.Equal("[A]\nb=c\n", File.ReadAllText(iniFileName));
    }

    [Fact]
    public void SetValueReplacesOrAddsEntryAndKeepsOtherLines()
    {
        var ini = new MacRegisterIni();
        ini.SetValue("Database", "Server", "oud");
        ini.SetValue("Scherm", "Taal", "NL");
        ini.SetValue("Database", "Naam", "kassa");
        // The differently cased names match the existing line, which is replaced in place and
        // takes the new key spelling.
        ini.SetValue("DATABASE", "server", "nieuw");
        Assert.Equal("# INI File for MacRegister MMXI\n[Database]\nserver=nieuw\nNaam=kassa\n[Scherm]\nTaal=NL\n", File.ReadAllText(iniFileName));
    }

    [Fact]
    public void GetValueReadsEntryOrDefault()
    {
        var ini = new MacRegisterIni();
        ini.SetValue("Database", "Server", "localhost");
        Assert.Equal("localhost", ini.GetValue("database", "SERVER"));
        Assert.Equal("", ini.GetValue("Database", "Poort"));
        // The key exists only in another section, so it counts as missing and the default is
        // returned.
        Assert.Equal("1433", ini.GetValue("Scherm", "Server", "1433"));
    }

    [Fact]
    public void OpenIniFileStartsNotepad()
    {
        Assert.Null(Record.Exception(() => new MacRegisterIni().OpenIniFile()));
    }
}
