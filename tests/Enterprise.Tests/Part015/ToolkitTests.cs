/*
 * Runs xUnit tests against several toolkit helpers: an XML writer that strips ESI namespace
 * declarations, video link parsing into embed URLs, the asynchronous WCF task manager and its end
 * helper, deep cloning of ESObject subclasses, and encoding detection from a file's byte order
 * mark. Each test builds its own input, so no state is shared between tests. The nested ESObject
 * subclasses give the clone tests the shapes they copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using com.dranelio.asynchronous;
using com.dranelio.asynchronous.wcf;
using System.Text;
using System.Xml;
using com.dranelio.enums;
using com.dranelio.toolkit;
using Xunit;

namespace Enterprise.Tests.Part015
{
    public class ToolkitTests
    {
        [Fact]
        public void EsiStringWriterDropsNamespacesFromEsiNodesOnly()
        {
            // Each esi element binds its prefix to this namespace, yet the assertion expects no
            // xmlns:esi declaration in the output, while the div keeps its urn:page default
            // namespace.
            const string esiNs = "http://www.edge-delivery.org/esi/1.0";
            var writer = new EsiStringWriter();
            // The XmlWriter writes into the EsiStringWriter, and disposing it at the end of the
            // using block flushes it before ToString is read. Omitting the declaration makes the
            // output start at the div.
            using (XmlWriter xml = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                xml.WriteStartElement("div", "urn:page");
                xml.WriteStartElement("esi", "include", esiNs);
                xml.WriteAttributeString("src", "/fragment/1");
                xml.WriteEndElement();
                xml.WriteStartElement("esi", "include", esiNs);
                xml.WriteAttributeString("src", "/fragment/2");
                xml.WriteEndElement();
                xml.WriteEndElement();
            }

            string output = writer.ToString();

            // The expected text has two spaces before each self-closing slash, matching what the
            // writer under test emits.
            Assert.Equal("<div xmlns=\"urn:page\"><esi:include src=\"/fragment/1\"  /><esi:include src=\"/fragment/2\"  /></div>", output);
        }

        /// <summary>
        /// Each row gives the input, whether it is recognized, the expected type and the expected
        /// embed URL. In the youtu.be row, the #t=30 fragment becomes ?start=30. The vk row expects
        /// autoplay=1 to be removed. The list-only YouTube row is not recognized but still reports
        /// YouTube, with a null URL.
        /// </summary>
        [Theory]
        [InlineData("https://www.youtube.com/watch?v=_lV3-VotA3o", true, EmbedType.YouTube, "https://www.youtube.com/embed/_lV3-VotA3o")]
        [InlineData("https://youtu.be/XvSAr4gi4SM#t=30", true, EmbedType.YouTube, "https://www.youtube.com/embed/XvSAr4gi4SM?start=30")]
        [InlineData("http://www.dailymotion.com/video/x3e1cj9_voiture_news", true, EmbedType.Dailymotion, "https://www.dailymotion.com/embed/video/x3e1cj9")]
        [InlineData("https://vimeo.com/69039195", true, EmbedType.Vimeo, "http://player.vimeo.com/video/69039195")]
        [InlineData("https://vk.com/video_ext.php?oid=-1&id=2&autoplay=1&hash=ab", true, EmbedType.Vk, "https://vk.com/video_ext.php?oid=-1&id=2&hash=ab")]
        [InlineData("<iframe src=\"http://www.wat.tv/embedframe/7338hd\" width=\"1\"></iframe>", true, EmbedType.Wat, "http://www.wat.tv/embedframe/7338hd")]
        [InlineData("https://www.youtube.com/watch?list=abc", false, EmbedType.YouTube, null)]
        [InlineData("https://www.example.com/video/1", false, EmbedType.None, null)]
        public void TryParseEmbeddedUrl(string url, bool known, EmbedType expectedType, string expectedEmbedUrl)
        {
            string embedUrl;
            EmbedType embedType;

            // Both out values are checked even when parsing fails, so a failed parse must still
            // set the type and the URL.
            Assert.Equal(known, EmbedLinkHelper.TryParseEmbeddedUrl(url, out embedUrl, out embedType));
            Assert.Equal(expectedType, embedType);
            Assert.Equal(expectedEmbedUrl, embedUrl);
        }

        [Fact]
        public void WcfTaskEndsWithItsResultOrAFault()
        {
            // The work function maps a string to its length, so the input four yields 4.
            var manager = new AsyncWcfTaskManager<string, int>(s => s.Length);
            using (var done = new ManualResetEvent(false))
            {
                // The callback signals the event. Waiting at most 30 seconds makes the test fail
                // instead of hanging if the task never completes, and EndAsyncTask runs only after
                // that signal.
                IAsyncResult ar = manager.CreateAsyncTask("four", Guid.NewGuid(), r => done.Set(), null);
                Assert.True(done.WaitOne(30000));
                Assert.Equal(4, AsyncWcfHelper.EndAsyncTask<int>(ar).Result);
            }

            // An IAsyncResult that no task manager made is answered with a fault.
            var fault = Assert.Throws<FaultException<ExceptionFault>>(() => AsyncWcfHelper.EndAsyncTask<int>(new TaskResultStandIn()));
            // The fault detail carries the full name of the exception type, not the exception
            // object.
            Assert.Equal(typeof(ArgumentNullException).FullName, fault.Detail.Type);
        }

        /// <summary>
        /// Implements IAsyncResult with fixed values: null state and wait handle, and already
        /// completed.
        /// </summary>
        private class TaskResultStandIn : IAsyncResult
        {
            public object AsyncState { get { return null; } }
            public WaitHandle AsyncWaitHandle { get { return null; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        /// <summary>
        /// Parent and Children form a cycle, which lets the clone test check that back references
        /// are rewired.
        /// </summary>
        public class Node : ESObject
        {
            public string Name { get; set; }
            public Node Parent { get; set; }
            public List<Node> Children { get; set; }
        }

        [Fact]
        public void CloneCopiesListsAndPointsBackReferencesAtTheCopy()
        {
            var parent = new Node { Name = "parent", Children = new List<Node>() };
            parent.Children.Add(new Node { Name = "child", Parent = parent });

            // The copy's only child must be a new object whose Parent is the copy, not the source
            // parent.
            var copy = (Node)parent.Clone();

            Assert.NotSame(parent, copy);
            Node child = Assert.Single(copy.Children);
            Assert.NotSame(parent.Children[0], child);
            Assert.Equal("child", child.Name);
            Assert.Same(copy, child.Parent);
        }

        /// <summary>
        /// Kind is a constant and therefore static, so Clone must copy the dictionary on a type
        /// that also has a constant field.
        /// </summary>
        public class Catalog : ESObject
        {
            public const string Kind = "catalog";
            public Dictionary<string, Node> Items { get; set; }
        }

        [Fact]
        public void CloneCopiesDictionariesOfATypeWithAConstant()
        {
            var catalog = new Catalog { Items = new Dictionary<string, Node> { { "a", new Node { Name = "a" } } } };

            var copy = (Catalog)catalog.Clone();

            Assert.NotSame(catalog.Items, copy.Items);
            Assert.NotSame(catalog.Items["a"], copy.Items["a"]);
            Assert.Equal("a", copy.Items["a"].Name);
        }

        public class Pending : ESObject
        {
            private string value;
            /// <summary>
            /// The getter throws while the field is null. The test expects Clone on a fresh
            /// instance to throw rather than return the source.
            /// </summary>
            public string Value { get { if (value == null) throw new InvalidOperationException("not loaded"); return value; } set { this.value = value; } }
        }

        [Fact]
        public void CloneThatCannotCopyThrowsInsteadOfReturningTheSource()
        {
            var pending = new Pending();

            Assert.ThrowsAny<Exception>(() => pending.Clone());
        }

        [Theory]
        [InlineData(new byte[] { 0xEF, 0xBB, 0xBF, 0x61, 0x62 }, "utf-8")]
        [InlineData(new byte[] { 0xFF, 0xFE, 0x61, 0x00 }, "utf-16")]
        [InlineData(new byte[] { 0xFE, 0xFF, 0x00, 0x61 }, "utf-16BE")]
        [InlineData(new byte[] { 0x61, 0x62, 0x63, 0x64 }, null)]
        public void GetEncodingReadsTheByteOrderMark(byte[] content, string expectedWebName)
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, content);
                // A null name marks content without a recognized mark, where GetEncoding should
                // fall back to Encoding.Default.
                Encoding expected = expectedWebName == null ? Encoding.Default : Encoding.GetEncoding(expectedWebName);

                Assert.Equal(expected, EncodingHelper.GetEncoding(file));
            }
            finally
            {
                // Deleting in finally removes the temp file even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
