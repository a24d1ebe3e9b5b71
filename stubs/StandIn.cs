// Stand-in for the game client (Client/SWGEmu.exe) and the Utinni tool (Utinni/Launcher.exe), which are not
// part of DorneVia and not on this machine. It appends its own file name, the working directory, its arguments
// and SWGCLIENT_MEMORY_SIZE_MB to standin.log in its working directory, and exits.
// Built with: mcs -out:SWGEmu.exe StandIn.cs
using System;
using System.IO;
using System.Reflection;

namespace DorneVia
{
    static class StandIn
    {
        static void Main(string[] args)
        {
            File.AppendAllText("standin.log", Path.GetFileName(Assembly.GetEntryAssembly().Location)
                + " started in " + Environment.CurrentDirectory
                + " with arguments [" + string.Join(" ", args) + "]"
                + " SWGCLIENT_MEMORY_SIZE_MB=" + Environment.GetEnvironmentVariable("SWGCLIENT_MEMORY_SIZE_MB")
                + Environment.NewLine);
        }
    }
}
