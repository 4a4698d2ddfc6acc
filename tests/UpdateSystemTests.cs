using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Tests
{
    public class UpdateSystemTests
    {
        [Fact]
        public void AppliesStagedUpdateAndRestartsProgram()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "Temp_Dir", "SchemaProviders"));
            Directory.CreateDirectory(Path.Combine(dir, "Temp_Dir", "Maps"));
            File.WriteAllText(Path.Combine(dir, "app.dll"), "old");
            File.WriteAllText(Path.Combine(dir, "Temp_Dir", "app.dll"), "new");
            File.WriteAllText(Path.Combine(dir, "Temp_Dir", "UpdateSystem.exe"), "self");
            File.WriteAllText(Path.Combine(dir, "Temp_Dir", "SchemaProviders", "provider.dll"), "provider");
            File.WriteAllText(Path.Combine(dir, "Temp_Dir", "Maps", "map.xml"), "map");
            string program = Path.Combine(dir, "restart.sh");
            File.WriteAllText(program, "#!/bin/sh\ntouch \"" + Path.Combine(dir, "restarted") + "\"\n");
            Process.Start("chmod", "+x " + program).WaitForExit();

            string cwd = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try
            {
                Assembly.Load("UpdateSystem").EntryPoint.Invoke(null, new object[] { new[] { program } });
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }

            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "app.dll")));
            Assert.Equal("provider", File.ReadAllText(Path.Combine(dir, "SchemaProviders", "provider.dll")));
            Assert.Equal("map", File.ReadAllText(Path.Combine(dir, "Maps", "map.xml")));
            Assert.True(File.Exists(Path.Combine(dir, "Temp_Dir", "UpdateSystem.exe")));
            Assert.False(File.Exists(Path.Combine(dir, "UpdateSystem.exe")));
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "restarted")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(Path.Combine(dir, "restarted")));
        }
    }
}
