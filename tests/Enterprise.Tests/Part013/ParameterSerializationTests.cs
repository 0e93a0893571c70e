/*
 * Round-trips admin parameter objects through NetDataContractSerializer and checks values, runtime
 * types and shared references in the copies. The tests build their entities around one
 * AdminUserDate from User. The Same assertions therefore show that the serializer wrote each
 * shared object once and restored it as a single instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen;
using com.dranelio.oxygen.admin;
using com.dranelio.wcf.oxygen.admin;
using Xunit;

namespace Enterprise.Tests.Part013
{
    /// <summary>
    /// Parameters travel with the NetDataContractSerializer: each comes back whole, and what the
    /// sender shared stays one object.
    /// </summary>
    public class ParameterSerializationTests
    {
        private static T RoundTrip<T>(T value)
        {
            NetDataContractSerializer serializer = new NetDataContractSerializer();
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // Rewinds the stream after writing; reading from the end would find no data.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        private static AdminUserDate User()
        {
            // NetsportId 12 is the value the copies are checked against.
            return new AdminUserDate(new AdminUserContactable { NetsportId = 12 });
        }

        [Fact]
        public void PublishPage_KeepsThePageAndItsUser()
        {
            AdminUserDate user = User();
            OxygenAdminPage page = new OxygenAdminPage(user) { Id = 8, Name = "home", Template = new OxygenAdminTemplate(user) { Id = 2 } };

            PublishPageParameters copy = RoundTrip(new PublishPageParameters(page, user));

            Assert.Equal("home", copy.Page.Name);
            Assert.Equal(2, copy.Page.Template.Id);
            Assert.Same(copy.User, copy.Page.ModificationInfo);
            Assert.Same(copy.User, copy.Page.Template.ModificationInfo);
            Assert.Equal(12, copy.User.User.NetsportId);
        }

        [Fact]
        public void SaveTemplate_KeepsTheEntityAndTheSavingUser()
        {
            AdminUserDate user = User();
            // The entity's ModificationInfo wraps user.User, the same object passed as the saving
            // user, which the last assertion relies on.
            SaveOxygenEntityParameters<OxygenAdminTemplate> copy = RoundTrip(new SaveOxygenEntityParameters<OxygenAdminTemplate>(new OxygenAdminTemplate(user) { Id = 2, Version = 5 }, true, user.User));

            Assert.Equal(5, copy.OxygenEntity.Version);
            Assert.True(copy.ForceSave);
            Assert.True(copy.CheckModificationInfo);
            Assert.Same(copy.User, copy.OxygenEntity.ModificationInfo.User);
        }

        [Fact]
        public void PublishEntities_KeepsOneObjectPerSharedEntity()
        {
            AdminUserDate user = User();
            OxygenAdminPage page = new OxygenAdminPage(user) { Id = 8 };
            // The page appears twice with the property between, so the copy must hold three
            // entries. The first and third must be one object, and the property must keep its
            // runtime type behind IOxygenEntity.
            PublishEntitiesParameters copy = RoundTrip(new PublishEntitiesParameters(new List<IOxygenEntity> { page, new OxygenAdminProperty(user) { Id = 6 }, page }, user));

            Assert.Equal(3, copy.Entities.Count);
            Assert.IsType<OxygenAdminProperty>(copy.Entities[1]);
            Assert.Same(copy.Entities[0], copy.Entities[2]);
            Assert.Same(copy.User, ((OxygenAdminPage)copy.Entities[0]).ModificationInfo);
        }
    }
}
