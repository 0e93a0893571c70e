/*
 * Exercises the caching base classes through small subclasses whose loaders record each key they
 * are asked for, so a test can compare the load log with the reads it made. The tests cover expiry
 * timing, removal, keyed and grouped loading, and serving a stale item when a reload returns null
 * or throws. They also cover a configuration-section cache that reloads after its watched file
 * changes. Several tests sleep past a short delay, so their outcome depends on real elapsed time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.dranelio.caching;
using Xunit;

namespace Enterprise.Tests.Part005
{
    public class CacheManagerTests
    {
        /// <summary>
        /// Forwards to the given delegate so each test can script the loader's successive results.
        /// </summary>
        private class CountingCache : CacheManager<string>
        {
            public CountingCache(Func<string> next, TimeSpan delay) : base(() => next(), delay) { }
        }

        /// <summary>
        /// Logs every loaded key and returns 'item' plus the key, so key 7 gives 'item7'.
        /// </summary>
        private class KeyedCache : CacheManager<int, string>
        {
            public KeyedCache(List<int> loads, TimeSpan delay)
                : base(key => { loads.Add(key); return "item" + key; }, delay) { }
        }

        // Loads a whole group (key / 10) at once, each item cached under its own key.
        private class GroupCache : CacheManager<int, string>
        {
            /// <summary>
            /// The second delegate maps each returned item back to its key. Key 21 gives g = 20 and
            /// items '20', '21' and '22', cached under 20, 21 and 22. Key 25 gives the same group,
            /// none of which is 25.
            /// </summary>
            public GroupCache(List<int> loads)
                : base(key => { loads.Add(key); int g = key / 10 * 10; return new[] { "" + g, "" + (g + 1), "" + (g + 2) }; },
                       item => int.Parse(item), TimeSpan.FromMinutes(5)) { }
        }

        private class ExtendedCache : CacheManagerExtended<int, string, string>
        {
            /// <summary>
            /// The loader ignores its second argument and logs the key.
            /// </summary>
            public ExtendedCache(List<int> loads)
                : base((key, infos) => { loads.Add(key); return "item" + key; }, TimeSpan.FromHours(1)) { }
        }

        /// <summary>
        /// After four first loads, key 1 is removed alone and keys 2 and 3 as a batch. The log
        /// shows only those three loaded again, while 4 is served from the cache.
        /// </summary>
        [Fact]
        public void RemovedItemsAreLoadedAgainOthersStayCached()
        {
            var loads = new List<int>();
            var cache = new ExtendedCache(loads);
            foreach (int key in new[] { 1, 2, 3, 4 }) cache.GetObject(key);

            cache.RemoveObject(1);
            cache.RemoveObjects(new[] { 2, 3 });
            foreach (int key in new[] { 1, 2, 3, 4 }) Assert.Equal("item" + key, cache.GetObject(key));

            Assert.Equal(new[] { 1, 2, 3, 4, 1, 2, 3 }, loads);
        }

        /// <summary>
        /// The 400 ms sleep passes the 300 ms delay, so the next read reloads once and the counter
        /// moves to 2.
        /// </summary>
        [Fact]
        public void SingleItemIsLoadedOnceThenReloadedWhenExpired()
        {
            int loads = 0;
            var cache = new CountingCache(() => "v" + (++loads), TimeSpan.FromMilliseconds(300));

            Assert.Equal("v1", cache.Item);
            Assert.Equal("v1", cache.Item);
            Assert.Equal(1, loads);

            Thread.Sleep(400);
            Assert.Equal("v2", cache.Item);
            Assert.Equal("v2", cache.Item);
            Assert.Equal(2, loads);
        }

        /// <summary>
        /// The loader returns a value, then null, then throws on every later call. After expiry the
        /// null result leaves 'first' in place. Against the throwing loader, GetObject(false) still
        /// returns the stale item while Item throws ApplicationException.
        /// </summary>
        [Fact]
        public void FailingOrNullLoadKeepsTheStaleItem()
        {
            int loads = 0;
            var cache = new CountingCache(() =>
            {
                loads++;
                if (loads == 1) return "first";
                if (loads == 2) return null;
                throw new InvalidOperationException("down");
            }, TimeSpan.FromMilliseconds(50));

            Assert.Equal("first", cache.Item);
            Thread.Sleep(100);
            Assert.Equal("first", cache.Item);      // null result: stale item served
            Assert.Equal("first", cache.GetObject(false)); // failure swallowed, stale item served
            Assert.Throws<ApplicationException>(() => cache.Item);
        }

        /// <summary>
        /// Each key loads on first access only; the repeated read of key 1 adds nothing to the log.
        /// </summary>
        [Fact]
        public void KeyedItemsLoadOncePerKey()
        {
            var loads = new List<int>();
            var cache = new KeyedCache(loads, TimeSpan.FromMinutes(5));

            Assert.Equal("item1", cache[1]);
            Assert.Equal("item2", cache[2]);
            Assert.Equal("item3", cache[3]);
            Assert.Equal("item1", cache[1]);
            Assert.Equal(new[] { 1, 2, 3 }, loads);
        }

        [Fact]
        public void KeyedItemsAreReloadedWhenExpired()
        {
            var loads = new List<int>();
            var cache = new KeyedCache(loads, TimeSpan.FromMilliseconds(300));

            Assert.Equal("item7", cache[7]);
            Thread.Sleep(400);
            Assert.Equal("item7", cache[7]);
            Assert.Equal(new[] { 7, 7 }, loads);
        }

        /// <summary>
        /// Reading 21 loads its whole group, so 20 and 22 are served without another load.
        /// </summary>
        [Fact]
        public void GroupLoaderCachesEveryItemUnderItsOwnKey()
        {
            var loads = new List<int>();
            var cache = new GroupCache(loads);

            Assert.Equal("21", cache[21]);
            Assert.Equal("20", cache[20]);
            Assert.Equal("22", cache[22]);
            Assert.Equal(new[] { 21 }, loads);

            // A key the group does not return stays missing.
            Assert.Null(cache[25]);
            Assert.Equal(new[] { 21, 25 }, loads);
        }

        /// <summary>
        /// Maps the appSettings section to its 'colour' value and counts the transformations, so a
        /// test can tell a cached read from a reload.
        /// </summary>
        private class AppSettingsCache : FileWatcherConfigSectionCache<string, System.Configuration.AppSettingsSection>
        {
            public int Loads;
            public AppSettingsCache(FileInfo file) : base(file, "appSettings") { }
            protected override string TransformConfigSection(System.Configuration.AppSettingsSection section)
            {
                Loads++;
                return section.Settings["colour"].Value;
            }
        }

        [Fact]
        public void FileWatchedCacheReloadsAfterTheFileChanges()
        {
            // A new folder per run keeps runs apart; the finally block deletes it with its
            // contents.
            string dir = Path.Combine(Path.GetTempPath(), "p005-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "watched.config");
            const string config = "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"colour\" value=\"{0}\"/></appSettings></configuration>";
            File.WriteAllText(file, string.Format(config, "red"));
            try
            {
                // The using block disposes the cache before the finally block removes the folder
                // it watches.
                using (var cache = new AppSettingsCache(new FileInfo(file)))
                {
                    Assert.Equal("red", cache.Value);
                    Assert.Equal("red", cache.Value);
                    Assert.Equal(1, cache.Loads);

                    // Two later writes, each read back before the next, well within 30 s.
                    foreach (string colour in new[] { "green", "blue" })
                    {
                        // Waits more than a second before each write, then polls for up to 15
                        // seconds until the cache reports the new colour.
                        Thread.Sleep(1100);
                        File.WriteAllText(file, string.Format(config, colour));
                        var until = DateTime.Now.AddSeconds(15);
                        while (cache.Value != colour && DateTime.Now < until)
                            Thread.Sleep(100);
                        Assert.Equal(colour, cache.Value);
                    }
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
