/*
 * Covers two parts without the editor test base: argument checks of the message handler and XML
 * serialization of the configuration data classes.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Configuration;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers;
using Xunit;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Tests
{
    public class OtherTests
    {
        [Fact]
        public void MessagesHandlerRefusesAMissingOrEmptyCaptionOrMessage()
        {
            // Activator with nonPublic set to true reaches the handler's constructor even if it is
            // not public; the recording handler of the base class is not involved.
            IMessagesHandler handler = (IMessagesHandler)Activator.CreateInstance(typeof(MessagesHandler), true);

            // A null caption or exception throws ArgumentNullException, while an empty message
            // throws ArgumentException.
            Assert.Throws<ArgumentNullException>(() => handler.ShowError(null, "message"));
            Assert.Throws<ArgumentNullException>(() => handler.ShowError("caption", "message", null));
            Assert.Throws<ArgumentException>(() => handler.ShowInfo("caption", ""));
        }

        [Fact]
        public void ConfigurationDataWritesCompilersWithANameAttribute()
        {
            ConfigurationData data = new ConfigurationData
            {
                version = "1.0",
                Compilers = new[] { new Compiler { name = "GCC", Version = "3.4.5", Path = "/gcc" } },
                DefaultCompiler = new DefaultCompiler { Name = "GCC", Version = "3.4.5" }
            };
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationData));
            StringWriter writer = new StringWriter();

            // A round trip through a string: the text shows the compiler name written as an
            // attribute of Compiler, and the read-back object keeps Path and the default's
            // Version.
            serializer.Serialize(writer, data);
            ConfigurationData read = (ConfigurationData)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Contains("<Compiler name=\"GCC\">", writer.ToString());
            Assert.Equal("/gcc", read.Compilers[0].Path);
            Assert.Equal("3.4.5", read.DefaultCompiler.Version);
        }
    }
}
