/*
 * Takes an upgrade code from the first command-line argument and asks Windows Installer for the
 * products registered under it. It then runs msiexec to remove the last product found and waits
 * until msiexec exits.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Security;
using System.Security.Permissions;

namespace Uninstall
{
    class Program
    {
        static void Main(string[] args)
        {
            UninstallProduct(args[0]);
        }

        public static void UninstallProduct(string upgradeCode)
        {
            string key = "";
            // 39 characters is guid length
            StringBuilder outBuf = new StringBuilder(39);
            int result;
            int index = 0;

            // Indexes count up from zero and each success overwrites key, so after the loop key
            // holds the product code at the highest index. Any nonzero status stops the walk,
            // including the end-of-list code.
            while (true)
            {
                result = NativeMethods.MsiEnumRelatedProducts(upgradeCode, 0, index, outBuf);
                if (NativeMethods.NoError == result)
                {
                    key = outBuf.ToString();
                    index++;
                }
                else
                {
                    break;
                }
            }

            // An empty key means the first call failed, so no related product exists and nothing
            // is launched.
            if (key.Length == 0)
            {
                return;
            }

            string systemFolder = Environment.GetFolderPath(Environment.SpecialFolder.System);

            Process msiExec = new Process();
            msiExec.StartInfo.FileName = systemFolder + @"\msiexec.exe";
            // /x uninstalls the product code, /passive shows progress without prompts, and
            // /norestart suppresses reboots.
            msiExec.StartInfo.Arguments = " /x" + key + " MSIRMSHUTDOWN=2" + " /passive /norestart";
            msiExec.Start();
            msiExec.WaitForExit();
        }

        internal static class NativeMethods
        {
            internal const int NoError = 0;
            [DllImport("msi.dll", EntryPoint = "MsiEnumRelatedProducts", CharSet = CharSet.Unicode, SetLastError = true)]
            internal static extern int MsiEnumRelatedProducts(
                                                     string lpUpgradeCode,
                                                     int dwReserved,
                                                     int iProductIndex,
                                                     StringBuilder lpProductBuf);
        }

    }
}
