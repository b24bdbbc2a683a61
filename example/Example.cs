/*
 * Stores three settings in two sections, prints them back, shows a missing key reading as empty or
 * as its given default, then opens the file.
 */
#:project ../src/MacRegister.csproj
using MacRegister;

var ini = new MacRegisterIni();
ini.SetValue("Database", "Server", "localhost");
ini.SetValue("Database", "Name", "kassa");
ini.SetValue("Scherm", "Taal", "NL");
Console.WriteLine("Server: " + ini.GetValue("Database", "Server"));
Console.WriteLine("Name: " + ini.GetValue("Database", "Name"));
Console.WriteLine("Taal: " + ini.GetValue("Scherm", "Taal"));
Console.WriteLine("Poort: '" + ini.GetValue("Database", "Poort") + "'");
Console.WriteLine("Poort: " + ini.GetValue("Database", "Poort", "1433"));
ini.OpenIniFile();
