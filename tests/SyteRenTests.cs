using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts a program under mono as the README does, with HOME, XDG_CONFIG_HOME and
    /// MONO_REGISTRY_PATH in a temp folder so that HKCU, HKLM and the app data are the try's own.
    /// </summary>
    public abstract class MonoTry : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder, which
        /// Dispose removes.
        /// </summary>
        internal readonly string Home = Path.Combine(Path.GetTempPath(), "monotry-" + Guid.NewGuid().ToString("N"));

        protected MonoTry()
        {
            Directory.CreateDirectory(Home);
        }

        public void Dispose()
        {
            Directory.Delete(Home, true);
        }

        internal static int Run(string home, string exe, out string output, params string[] args) => Run(home, exe, null, out output, args);

        /// <summary>As above; setup then changes the start (e.g. the PATH).</summary>
        internal static int Run(string home, string exe, Action<ProcessStartInfo> setup, out string output, params string[] args)
        {
            int code;
            (code, output) = Tests.Run.Exe(exe, psi =>
            {
                psi.EnvironmentVariables["HOME"] = home;
                psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
                // Moves the machine hive (HKLM) under the folder; HKCU already follows HOME into
                // .mono/registry.
                psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home, "machine");
                psi.EnvironmentVariables["BROWSER"] = Path.Combine(home, "browser.sh");
                // Runs last, so the caller can override any of the variables above.
                setup?.Invoke(psi);
            }, args);
            return code;
        }
    }

    public class SyteRenTests : MonoTry
    {

        private string ClassesDir(string root)
        {
            // Mono keeps each key as a lower-case folder with a values.xml file.
            return root == "PERUSER" ? Path.Combine(Home, ".mono/registry/CurrentUser/software/classes") : Path.Combine(Home, "machine/LocalMachine/software/classes");
        }

        [Theory]
        [InlineData("PERUSER")]
        [InlineData("PERMACHINE")]
        public void RegisterWritesTheLoaderServerAndUnregisterRemovesIt(string root)
        {
            string output;
            Assert.Equal(0, Run(Home, "SyteRen.exe", out output, "RegisterIxnenexLoader" + root, "/opt/suite"));
            string clsid = Path.Combine(ClassesDir(root), "clsid/{3d617ce6-c7cf-4b1d-86b4-000000000025}");
            Assert.Contains("/opt/suite/IxnenexLoader.exe", File.ReadAllText(Path.Combine(clsid, "localserver32/values.xml")));
            Assert.Contains("{3D617CE6-C7CF-4B1D-86B4-000000000025}", File.ReadAllText(Path.Combine(ClassesDir(root), "adxprocolthread.procolpersonalthread25/clsid/values.xml")));

            Assert.Equal(0, Run(Home, "SyteRen.exe", out output, "UnRegisterIxnenexLoader" + root));
            Assert.False(Directory.Exists(clsid));
            Assert.False(Directory.Exists(Path.Combine(ClassesDir(root), "adxprocolthread.procolpersonalthread25")));
        }

        [Fact]
        public void BusinessAddinRegistersItsOwnLoaderClass()
        {
            string output;
            // The third argument registers the business class instead of the personal one.
            Assert.Equal(0, Run(Home, "SyteRen.exe", out output, "RegisterIxnenexLoaderPERUSER", "/opt/suite", "UltimateSuiteBusiness"));
            Assert.True(Directory.Exists(Path.Combine(ClassesDir("PERUSER"), "adxprocolthread.procolbusinessthread25")));
            Assert.False(Directory.Exists(Path.Combine(ClassesDir("PERUSER"), "adxprocolthread.procolpersonalthread25")));
        }

        [Theory]
        [InlineData]
        [InlineData("Bogus")]
        [InlineData("ProcessOperation")]
        public void MissingOrUnknownOperationPrintsUsageAndChangesNothing(params string[] args)
        {
            string output;
            Assert.Equal(1, Run(Home, "SyteRen.exe", out output, args));
            Assert.Contains("Usage", output);
            // No per-user registry folder appears, so nothing was written.
            Assert.False(Directory.Exists(Path.Combine(Home, ".mono")));
        }
    }
}
