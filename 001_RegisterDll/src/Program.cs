/*
 * Registers the native Mdb2RinexConv.dll by calling its DllRegisterServer export once and reports
 * only a failure.
 */
using System;
using System.Runtime.InteropServices;

namespace RegisterDll
{
    class Program
    {
        [System.Runtime.InteropServices.DllImport("Mdb2RinexConv.dll")]
        public static extern int DllRegisterServer();
        [System.Runtime.InteropServices.DllImport("Mdb2RinexConv.dll")]
        public static extern int DllUnregisterServer();
        static void Main(string[] args)
        {
            int res = DllRegisterServer();
            // A negative HRESULT means failure, while zero and positive codes pass silently.
            if(res < 0)
            {
                System.Console.WriteLine("Register failed");
            }
        }
    }

}
