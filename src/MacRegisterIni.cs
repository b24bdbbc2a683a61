/*
 * Stores settings in an INI file under the machine-wide application data folder, using the Windows
 * profile-string functions for reads and writes. The constructor builds the path and creates the
 * folder, plus a one-line header file, when they are absent, so every other method can rely on the
 * file existing. GetValue and SetValue address entries by section and key, and OpenIniFile
 * launches Notepad on the same path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace MacRegister
{
    public class MacRegisterIni
    {
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnString, int nSize, string lpFilename);

        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFilename);

        private string iniFileName;

        public MacRegisterIni()
        {
            // The folder sits two levels below the common application data path, so all users of
            // the machine share one settings file.
            string opslagbestandFolder = Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TELLERA", "MacRegister");
            if (!Directory.Exists(opslagbestandFolder))
            {
                Directory.CreateDirectory(opslagbestandFolder);
            }

            iniFileName = Path.Combine(opslagbestandFolder, "MacRegister.ini");
            if (!File.Exists(iniFileName))
            {
                // Runs only when the file is missing, so an existing file is never touched.
                CreateIniFile();
            }
        }

        private void CreateIniFile()
        {
            File.AppendAllText(iniFileName, "# INI File for MacRegister MMXI" + Environment.NewLine);
        }

        public void OpenIniFile()
        {
            using Process process = new Process();
            process.StartInfo.FileName = "Notepad.exe";
            process.StartInfo.Arguments = this.iniFileName;
            // Start returns without waiting for Notepad to close, so edits made there show up only
            // in later reads.
            process.Start();
        }
        public string GetValue(string groep, string key)
        {
            return GetValue(groep, key, string.Empty);
        }
        public string GetValue(string groep, string key, string defaultWaarde)
        {
            int maxLength = 2000;
            StringBuilder result = new StringBuilder(maxLength);

            GetPrivateProfileString(groep,
                                    key,
                                    defaultWaarde,
                                    result,
                                    maxLength,
                                    this.iniFileName);

            // Null characters are removed and the value trimmed, so leading or trailing spaces in a
            // stored value are lost.
            return result.ToString().Replace("\0", string.Empty).Trim();
        }

        public void SetValue(string groep, string key, string waarde)
        {
            WritePrivateProfileString(groep, key, waarde, this.iniFileName);
        }

    }
}
