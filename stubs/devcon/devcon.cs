// Stand-in for Utility\devcon.exe, the Windows device console that the UFD MP Tool starts with
// "restart @USB\*" (NormalMainForm.button_ResetUSBPort_Click). It restarts nothing: it prints what
// it was asked to do and exits.
using System;

namespace Stubs
{
    static class Devcon
    {
        static void Main(string[] args)
        {
            Console.WriteLine("devcon stand-in: " + string.Join(" ", args));
        }
    }
}
