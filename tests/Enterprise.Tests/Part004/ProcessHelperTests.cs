using System;
using com.dranelio.business.admin;
using com.dranelio.process.admin.utils;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// The process of an entity type is found by reflection; a type that has none fails on every
    /// call, not only on the first.
    /// </summary>
    public class ProcessHelperTests
    {
        [Fact]
        public void Entity_type_without_process_fails_on_every_call()
        {
            Assert.Throws<NotSupportedException>(() => AdminProcessHelper.GetProcess<AdminMenuListEntity>());
            Assert.Throws<NotSupportedException>(() => AdminProcessHelper.GetProcess<AdminMenuListEntity>());
        }
    }
}
