/*
 * Shared base for factories that load and save the single element attached to a live comment,
 * keyed by the comment's id. Subclasses supply the get and save procedure names and map their
 * element type T to query parameters or from a data row. FillLiveCommentElement puts the first
 * returned row into comment.Element. SaveLiveCommentElement runs the shared delete procedure for
 * the comment and then the subclass's save procedure.
 */
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;

namespace com.dranelio.factory.admin
{
	public abstract class AdminLiveCommentElementFactoryT<T> : AdminLiveCommentElementFactory where T : IAdminLiveCommentElement
	{
		#region CONSTS

		private const string DELETE_COMMENT_ELEMENT = "V6PD_ADMIN_LIVE_COMMENT_ELEMENT";

		#endregion CONSTS

		#region PROPERTIES

		protected abstract string GetProcedure { get; }

		protected abstract string SaveProcedure { get; }

		#endregion PROPERTIES

		#region ABSTRACT_METHODS

		protected abstract void BuildLiveCommentElementParameters(Query query, T element, int commentId);

		protected abstract T BuildLiveCommentElementFromDataRow(DataRow row, AdminLanguage language, int commentId);

		#endregion ABSTRACT_METHODS

		#region PUBLIC_METHODS

		internal override void FillLiveCommentElement(AdminLiveComment comment, AdminLanguage language)
		{
			Query query = new Query();
			query.CreateParameter("@LCO_ID", comment.NetsportId);

			var rowCol = query.GetRowsFromSP(Database.NewsDb, GetProcedure);
			if (rowCol != null && rowCol.Count > 0)
			{
				// When no row is returned, comment.Element is left unchanged.
				comment.Element = BuildLiveCommentElementFromDataRow(rowCol[0], language, comment.NetsportId);
			}
		}

		private void DeleteLiveCommentElement(AdminLiveComment comment)
		{
			Query query = new Query();
			query.CreateParameter("@LCO_ID", comment.NetsportId);

			query.ExecuteProcedure(Database.NewsDb, DELETE_COMMENT_ELEMENT);
		}

		internal override void SaveLiveCommentElement(AdminLiveComment comment)
		{
			// Deleting first makes each save a delete followed by an insert keyed on the same
			// @LCO_ID.
			DeleteLiveCommentElement(comment);
			Query query = new Query();
			query.CreateParameter("@LCO_ID", comment.NetsportId);

			// comment.Element must be a T; otherwise the cast throws InvalidCastException after
			// the delete has already run.
			BuildLiveCommentElementParameters(query, (T) comment.Element, comment.NetsportId);

			query.ExecuteProcedure(Database.NewsDb, SaveProcedure);
		}

		#endregion PUBLIC_METHODS
	}
}
