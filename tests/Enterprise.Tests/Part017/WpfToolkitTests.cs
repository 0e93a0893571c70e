using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.bug;
using com.dranelio.toolkit.wpf.controls.generic;
using com.dranelio.toolkit.wpf.exception;
using Xunit;

namespace Enterprise.Tests.Part017
{
    public class WpfToolkitTests
    {
        // Tree children and context lists: whatever index is asked, items land in sorted order,
        // an equal item after the existing ones.
        [Fact]
        public void SortedCollectionKeepsOrderWhateverTheIndex()
        {
            var collection = new SortedObservableCollection<string> { "m", "c" };
            collection.Insert(0, "x");
            collection.Add("a");
            collection.Insert(4, "c");

            Assert.Equal(new[] { "a", "c", "c", "m", "x" }, collection);
        }

        // Search results: a load with clear replaces the list and the view hears one reset.
        [Fact]
        public void AddRangeWithClearReplacesContentInOneReset()
        {
            var collection = new RangeObservableCollection<int> { 1, 2 };
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => actions.Add(e.Action);

            collection.AddRange(new[] { 7, 8, 9 }, true);
            collection.AddRange(new[] { 10 });

            Assert.Equal(new[] { 7, 8, 9, 10 }, collection);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset }, actions.ToArray());
        }

        private class NameFilter : GridViewCustomFilter
        {
            public override bool FilterCallback(object item)
            {
                return Matches(item as string);
            }
        }

        [Theory]
        [InlineData("home fr", "Home-FR-2", true)]
        [InlineData("home en", "Home-FR-2", false)]
        [InlineData("", "anything", true)]
        [InlineData("home", null, false)]
        public void FilterNeedsEveryWordIgnoringCase(string filter, string text, bool expected)
        {
            var nameFilter = new NameFilter();
            Assert.False(nameFilter.FilterCallback("Home"));

            nameFilter.Parse(filter);

            Assert.Equal(expected, nameFilter.FilterCallback(text));
        }

        // A server fault reaches the user with the message of its detail, and the type in the details.
        [Fact]
        public void BusinessExceptionShowsTheFaultDetail()
        {
            var exception = new BusinessException(new FaultException<ExceptionFault>(new ExceptionFault { Message = "Page locked", Type = "LockException" }));

            Assert.Equal("Page locked", exception.FriendlyMessage);
            Assert.StartsWith("LockException", exception.DetailedMessage);
            Assert.IsAssignableFrom<FaultException>(exception.InnerException);
        }

        // Without a support address the report cannot be sent, and it is saved to a file instead.
        [Fact]
        public void BugReportFallsBackOnAFile()
        {
            var report = new BugReport(new GuiException("Logging Error", "Current Oxygen User is null", "stack"));

            Assert.False(report.Send());

            string path = report.Save();
            try
            {
                string text = File.ReadAllText(path);
                Assert.Contains("Title: Logging Error", text);
                Assert.Contains("Message: Current Oxygen User is null", text);
                Assert.Contains("stack", text);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
