using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace Tests
{
	public class CertificateUtilsTests : MonoTry
	{
		const string Exe = "CertificateUtils.exe";

		/// <summary>
		/// Under Mono, this user store is a folder with one file per certificate.
		/// </summary>
		string Store => Path.Combine(Home, ".config", ".mono", "certs", "TrustedPublisher");

		string[] Subjects() => Directory.GetFiles(Store).Select(f => new X509Certificate2(f).GetNameInfo(X509NameType.SimpleName, false)).OrderBy(s => s).ToArray();

		[Fact]
		public void AddPutsTheThreeCertificatesIntoTheTrustedPublisherStore()
		{
			Run(Home, Exe, out _, "ADD", "CurrentUser");
			Assert.Equal(new[] { "galraNix (Enterprise applications test)", "ObroVik (Enterprise applications test)", "Win7 Mscoree (Enterprise applications test)" }, Subjects());
		}

		[Fact]
		public void RemoveTakesOutTheObroVikCertificate()
		{
			// Lower case with a trailing space is accepted as the same command.
			Run(Home, Exe, out _, "add ", "CurrentUser");
			Run(Home, Exe, out _, "REMOVE", "CurrentUser");
			Assert.Equal(new[] { "galraNix (Enterprise applications test)", "Win7 Mscoree (Enterprise applications test)" }, Subjects());
		}

		[Fact]
		public void WrongArgumentCountShowsTheUsage()
		{
			// A single argument shows the usage in a box, yet the exit code is still 0 and no
			// store is created.
			var (code, output, windows) = WithBoxes.Exe(Home, Exe, "ADD");
			Assert.Equal(0, code);
			Assert.NotEqual(0, windows);
			Assert.False(Directory.Exists(Store));
		}

		[Fact]
		public void UnknownStoreLocationIsOnlyTraced()
		{
			// An unknown location is only written to the output: no box, exit code 0, and no
			// store.
			var (code, output, windows) = WithBoxes.Exe(Home, Exe, "ADD", "Nowhere");
			Assert.Equal(0, code);
			Assert.Equal(0, windows);
			Assert.Contains("CertificateUtils Requested value 'Nowhere' was not found", output);
			Assert.False(Directory.Exists(Store));
		}
	}
}
