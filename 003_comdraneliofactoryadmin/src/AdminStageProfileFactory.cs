/*
 * Reads, saves and deletes stage profiles (an image, length, altitude, an optional crop and a list
 * of profile points) through stored procedures on Database.CURRENT. GetStageProfile reads a header
 * table and a points table, building the profile from the first header row and looking up a venue
 * for each point that has one. SaveStageProfile sends the header fields and a table of point rows.
 * When the profile carries new image bytes, it first calls GenerateImage, which rewrites ImageUrl
 * to a dated path and writes the file to disk. GetFileExtension supplies the lowercase extension
 * for that path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
	/// <summary>
	/// This classe has all admin methods to get/insert/update/delete Stage Profile .
	/// </summary>
	public class AdminStageProfileFactory
	{
        private static string PS_STAGE_PROFILE = "V6PS_ADMIN_STAGE_PROFILE";
        private static string PD_STAGE_PROFILE = "V6PD_ADMIN_STAGE_PROFILE";
        private static string PI_STAGE_PROFILE = "V6PI_ADMIN_STAGE_PROFILE";

        /// <summary>
        /// Yields the configured prefix followed by date folders, the profile id and the extension;
        /// for id 12 and extension .png the name part is 12.png. The slashes in the date pattern
        /// are the culture's date separator.
        /// </summary>
        private static readonly string FilePathFormat = Properties.Settings.Default.StageProfileFilePathPrefix + @"{0:yyyy/MM/dd}/{1}{2}";

        #region Public methods

        #region Private methods

        /// <summary>
        /// Image URL, length and altitude are cast directly, so the procedure must return them
        /// non-null; length arrives as decimal and is converted to double.
        /// </summary>
        private AdminStageProfile BuildAdminStageProfileFromDataRow( DataRow row )
        {
            AdminStageProfile stageProfile = new AdminStageProfile(( int )row["MAI_ID"]);
           
            stageProfile.ImageUrl =  (string) row["STP_IMAGE_URL_CH"];
            stageProfile.Length =  (double)(decimal)row["STP_STAGE_LENGTH_NU"];
            stageProfile.Altitude =  (int)row["STP_STAGE_ALTITUDE_NU"];

            // Only the X column is checked for null; when it is set, the Y, width and height
            // columns are assumed set as well.
            if (row["STP_CROP_X_NU"] != DBNull.Value)
            {
                stageProfile.Crop = new System.Drawing.Rectangle( ( int )row["STP_CROP_X_NU"], ( int )row["STP_CROP_Y_NU"], ( int )row["STP_CROP_W_NU"], ( int )row["STP_CROP_H_NU"] );
            }
            return stageProfile;
        }

        #endregion

        /// <summary>
        /// Returns true whenever the procedure completes; failures surface as exceptions, not as
        /// false.
        /// </summary>
        public bool DeleteStageProfile( int stageProfileId )
        {          
            Query query = new Query();
            query.CreateParameter( "@MAI_ID", stageProfileId );

            query.ExecuteProcedure( Database.CURRENT, PD_STAGE_PROFILE );
            return true;
        }

        public AdminStageProfile GetStageProfile( int stageProfileId, AdminLanguage language )
        {   
            // Parameters:
            Query query = new Query();
            query.CreateParameter( "@MAI_ID", stageProfileId );
            query.CreateParameter( "@LAN_ID", ( int )language );

            // The procedure is expected to return two tables: the profile header first, then its
            // points.
            DataSet stageProfileDataSet = query.GetDataSetFromSP( Database.CURRENT, PS_STAGE_PROFILE );

            if (stageProfileDataSet != null)
            {
                DataRowCollection stageProfileRows = stageProfileDataSet.Tables[0].Rows;

                if (stageProfileRows != null && stageProfileRows.Count > 0)
                {
                    // Only the first header row is used, and the points table is read only after a
                    // header row exists.
                    AdminStageProfile stageProfile = this.BuildAdminStageProfileFromDataRow( stageProfileRows[0] );

                    DataRowCollection pointsRows = stageProfileDataSet.Tables[1].Rows;

                    if (pointsRows != null && pointsRows.Count > 0)
                    {
                        List<AdminStageProfilePoint> points = new List<AdminStageProfilePoint>();

                        foreach (DataRow pointRow in pointsRows)
                        {
                            AdminStageProfilePoint point = new AdminStageProfilePoint();
                            // X is stored as decimal and Y as int, so X keeps fractions while Y is
                            // whole.
                            point.RealCoordinates = new Point( (double)( decimal )pointRow["STP_POINT_X_NU"], ( int )pointRow["STP_POINT_Y_NU"] );

                            if (pointRow["STP_NAME_CH"] != DBNull.Value)
                            {
                                point.Name = (string) pointRow["STP_NAME_CH"];
                            }
                            point.Types = (StageProfileType)pointRow["STP_POINT_TYPE_NU"];

                            if (pointRow["ZVI_ID"] != DBNull.Value)
                            {
                                // Each point with a venue id costs one separate lookup; a null
                                // result leaves the point's Venue unset.
                                IAdminLocalized venue = ( IAdminLocalized )AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(
                                    AdminDataType.Venue, (int)pointRow["ZVI_ID"],language);
                                if (venue != null)
                                {
                                    point.Venue = venue;
                                }
                            }
                            points.Add(point);
                        }
                        stageProfile.Points = points;
                    }
                    return stageProfile;
                }
            }
            // Returned when the dataset is null or the header table has no rows.
            return null;
        }

        public AdminStageProfile SaveStageProfile( AdminStageProfile stageProfile,
            AdminLanguage language, AdminUserListable user )
        {            
            Query query = new Query();
            
            query.CreateParameter("@MAI_ID", Query.GetSqlValue(stageProfile.NetsportId));
            // The crop values are always sent, even for a profile read without crop columns.
            query.CreateParameter( "@STP_CROP_X_NU", stageProfile.Crop.X );
            query.CreateParameter( "@STP_CROP_Y_NU", stageProfile.Crop.Y );
            query.CreateParameter( "@STP_CROP_W_NU", stageProfile.Crop.Width );
            query.CreateParameter( "@STP_CROP_H_NU", stageProfile.Crop.Height );
            query.CreateParameter( "@STP_STAGE_LENGTH_NU", stageProfile.Length );
            query.CreateParameter( "@STP_STAGE_ALTITUDE_NU", stageProfile.Altitude );
            
            List<object[]> parameters = new List<object[]>(stageProfile.Points.Count);
            for (int i = 0; i < stageProfile.Points.Count; i++)
            {
                // Column order must match the table type: Y truncated to int (12.7 becomes 12),
                // point type, venue id or -1 when there is no venue, X, then name or an empty
                // string.
                parameters.Add(new object[] { Query.GetSqlValue((int)stageProfile.Points[i].RealCoordinates.Y),
                                              Query.GetSqlValue((int)stageProfile.Points[i].Types),
                                              Query.GetSqlValue(stageProfile.Points[i].Venue != null?
                                              stageProfile.Points[i].Venue.NetsportId:-1),
                                              Query.GetSqlValue(stageProfile.Points[i].RealCoordinates.X),
                                              Query.GetSqlValue(stageProfile.Points[i].Name != null?stageProfile.Points[i].Name:"")});
            }

            query.CreateParameter("@TVP_POINTS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_FLOAT_CHAR, parameters.ToArray()));

            // The image is written only when both a URL and new file bytes are present. This runs
            // before @STP_IMAGE_URL_CH is created, so the procedure receives the rewritten path.
            if (!String.IsNullOrEmpty(stageProfile.ImageUrl) && stageProfile.CreationFile != null)
            {
                GenerateImage(stageProfile);
            }
            query.CreateParameter("@STP_IMAGE_URL_CH", stageProfile.ImageUrl);

            query.ExecuteProcedure(Database.CURRENT, PI_STAGE_PROFILE);

            // The same instance is returned, carrying any ImageUrl rewritten by GenerateImage.
            return stageProfile;
        }

        public void GenerateImage( AdminStageProfile stageprofile)
        {
            FileInfo file = null;

            string fileExtension = null;

            Byte[] imageBytes = stageprofile.CreationFile;

            // Compute Extension
            fileExtension = GetFileExtension(stageprofile.ImageUrl);

            // Compute the image path
            stageprofile.ImageUrl = String.Format( FilePathFormat, DateTime.Now, stageprofile.NetsportId, fileExtension );

            // Save the image to the disk
            file = new FileInfo( AdminFactoryHelper.AdminPictureF.GetLocalFilerImagePathFromInternetImagePath( stageprofile.ImageUrl ) );

            // Creates any missing folders for the dated path before writing.
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }

            // Save the file to disk
            File.WriteAllBytes( file.FullName, imageBytes );
            
        }

        public string GetFileExtension( string filename )
        {
            // Path.GetExtension includes the dot, so "photo.JPG" gives ".JPG"; a null name gives
            // null.
            string fileExtension = Path.GetExtension( filename );

            // A name with no extension, or a null name, throws, which stops GenerateImage before
            // any file is written.
            if (String.IsNullOrEmpty( fileExtension ))
            {
                throw new Exception( "Invalid file name." );
            }

            // convert to lower
            fileExtension = fileExtension.ToLowerInvariant();

            return fileExtension;
        }

        #endregion
    }
}
