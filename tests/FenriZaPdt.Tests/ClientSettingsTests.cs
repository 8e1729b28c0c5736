/*
 * Checks that ClientSettings reads Config.xml in the working directory, falls back to a default
 * for each missing element, and writes values that a fresh instance loads back. Each test first
 * writes or deletes that one shared file, so the tests rely on running one at a time, which the
 * assembly attribute in Terminal.cs sets.
 */
using System.IO;
using Xunit;

namespace FenriZa.Pdt.Tests
{
    public class ClientSettingsTests
    {
        static object[] Values(ClientSettings settings)
        {
            return new object[] { settings.HostName, settings.Port, settings.DeviceId, settings.DeviceType, settings.Width, settings.Height };
        }

        [Fact]
        public void WithoutAFileTheDefaultsLoadAndASaveLoadsBack()
        {
            // Deleting first makes Load start with no file at all; File.Delete does nothing when
            // the file is absent.
            File.Delete("Config.xml");
            ClientSettings settings = new ClientSettings();
            settings.Load();
            Assert.Equal(new object[] { "127.0.0.1", 18181, "DeviceId1", "PDT", 480, 536 }, Values(settings));

            settings.HostName = "localhost";
            settings.Port = 1234;
            settings.DeviceId = "D9";
            settings.DeviceType = "T2";
            settings.Width = 240;
            settings.Height = 320;
            settings.Save();

            ClientSettings loaded = new ClientSettings();
            loaded.Load();
            Assert.Equal(new object[] { "localhost", 1234, "D9", "T2", 240, 320 }, Values(loaded));
        }

        [Fact]
        public void AFileMissingOneElementDefaultsOnlyThatElement()
        {
            // Port is the only element left out, so it alone should take its default of 18181.
            File.WriteAllText("Config.xml", "<DocumentElement><Config><HostName>localhost</HostName><DeviceId>D9</DeviceId><DeviceType>T2</DeviceType><Width>240</Width><Height>320</Height></Config></DocumentElement>");
            ClientSettings settings = new ClientSettings();
            settings.Load();
            Assert.Equal(new object[] { "localhost", 18181, "D9", "T2", 240, 320 }, Values(settings));
        }
    }
}
