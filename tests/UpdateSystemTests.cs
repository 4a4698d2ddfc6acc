/*
 * Runs the UpdateSystem program in-process against a temporary folder with a staged Temp_Dir,
 * checking that staged files and subfolders move into place and the given program restarts, and
 * that a failed move shows a message while the staged file stays behind.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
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
            // The restart target is a shell script that creates a marker file and is made
            // executable by chmod, so this test needs a POSIX shell.
            File.WriteAllText(program, "#!/bin/sh\ntouch \"" + Path.Combine(dir, "restarted") + "\"\n");
            Process.Start("chmod", "+x " + program).WaitForExit();

            Update(dir, program);

            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "app.dll")));
            Assert.Equal("provider", File.ReadAllText(Path.Combine(dir, "SchemaProviders", "provider.dll")));
            Assert.Equal("map", File.ReadAllText(Path.Combine(dir, "Maps", "map.xml")));
            Assert.True(File.Exists(Path.Combine(dir, "Temp_Dir", "UpdateSystem.exe")));
            Assert.False(File.Exists(Path.Combine(dir, "UpdateSystem.exe")));
            // The restart runs asynchronously, so the marker is polled for up to five seconds: 50
            // tries of 100 ms.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "restarted")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(Path.Combine(dir, "restarted")));
        }

        [Fact]
        public void ShowsMessageWhenStagedFileCannotBeMoved()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "Temp_Dir"));
            // A directory with the staged file's name blocks the move into place.
            Directory.CreateDirectory(Path.Combine(dir, "app.dll"));
            File.WriteAllText(Path.Combine(dir, "Temp_Dir", "app.dll"), "new");

            Thread update = new Thread(() => Update(dir, Path.Combine(dir, "restart.sh")));
            // Windows Forms needs an STA thread to show the message window.
            update.SetApartmentState(ApartmentState.STA);
            update.Start();
            Form message = null;
            // Polls up to ten seconds (100 tries of 100 ms) for any open form, stopping early if
            // the update thread has finished.
            for (int i = 0; i < 100 && message == null && update.IsAlive; i++)
            {
                Thread.Sleep(100);
                message = Application.OpenForms.Cast<Form>().FirstOrDefault();
            }
            Assert.NotNull(message);
            // The form belongs to the update thread, so it is closed through Invoke; closing it
            // lets the update return so Join can finish.
            message.Invoke(new MethodInvoker(message.Close));
            update.Join();
            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "Temp_Dir", "app.dll")));
        }

        private static void Update(string dir, string program)
        {
            string cwd = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try
            {
                // Loads UpdateSystem by name and calls its entry point with the program path as
                // the only argument.
                Assembly.Load("UpdateSystem").EntryPoint.Invoke(null, new object[] { new[] { program } });
            }
            finally
            {
                // Restored in finally so a failing update does not leave the process in the temp
                // folder for later tests.
                Directory.SetCurrentDirectory(cwd);
            }
        }
    }
}
