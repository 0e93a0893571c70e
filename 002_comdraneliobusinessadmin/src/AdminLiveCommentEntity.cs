/*
 * Wraps a reference to another admin entity so it can sit inside a live comment, adding a
 * thumbnail picture and a picture format to the inherited data type and netsport id. It can be
 * built from a bare data type or from a localized entity, whose data type and netsport id it takes
 * over. Clone rebuilds a new instance from those four values.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.business.admin {

        /// <summary>
        /// Represent an entity in a <see cref="IAdminLiveComment"></see>
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveCommentEntity : AdminEntityReference, IAdminLiveCommentElement {

                /// <summary>
                /// Event args created once and shared by all instances, one for each notifying
                /// property declared here.
                /// </summary>
                private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
                private static readonly PropertyChangedEventArgs _pictureFormatPropertyChangedEventArgs = new PropertyChangedEventArgs("PictureFormat");

                private AdminEntityThumbnail _picture;
                private AdminPictureFormat _pictureFormat;

                /// <summary>
                /// Creates a new instance of <see cref="AdminLiveCommentEntity"/>
                /// </summary>
                /// <param name="dataType">The type of entity</param>
                public AdminLiveCommentEntity(AdminDataType dataType)
                        :base(dataType){
                }

                /// <summary>
                /// Creates a new instance of <see cref="AdminLiveCommentEntity"/>
                /// </summary>
                /// <param name="entity">The AdminSearchable</param>
                public AdminLiveCommentEntity(IAdminLocalized entity)
                        :base(entity.DataType){
                        // Only the data type and netsport id are taken from the localized entity;
                        // the picture and format stay unset until assigned.
                        NetsportId = entity.NetsportId;
                }

                /// <summary>
                /// picture
                /// </summary>
                [DataMember]
                public AdminEntityThumbnail Picture {
                        get { return _picture; }
                        set {
                                // The guard keeps a repeated assignment of the same picture from
                                // raising a second change.
                                if (_picture != value) {
                                        _picture = value;
                                        RaisePropertyChanged(_picturePropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// PictureFormat
                /// </summary>
                [DataMember]
                public AdminPictureFormat PictureFormat {
                        get { return _pictureFormat; }
                        set {
                                if (_pictureFormat != value) {
                                        _pictureFormat = value;
                                        RaisePropertyChanged(_pictureFormatPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// The class fixes this to Entity. It has no DataMember, so data-contract
                /// serialization leaves it out.
                /// </summary>
                public AdminLiveCommentElementType Type {
                        get { return AdminLiveCommentElementType.Entity; }
                }

                /// <summary>
                /// Make a clone of the object.
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public IAdminLiveCommentElement Clone() {
                        // The clone is built with the same data type through the data-type
                        // constructor. The initializer then copies netsport id, picture and format
                        // through their setters.
                        return new AdminLiveCommentEntity(DataType) {
                                NetsportId = NetsportId,
                                Picture = Picture,
                                PictureFormat = PictureFormat,
                        };
                }
        }
}
