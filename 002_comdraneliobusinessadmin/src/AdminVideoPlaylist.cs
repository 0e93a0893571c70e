using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Represent a playlist containing videos to be managed by the video player.
	/// </summary>
	[DataContract]
	public class AdminVideoPlaylist : BaseAdminPropertyChanged
	{
		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// that represent the VideoId changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _videoIdPropertyChangedEventArgs = new PropertyChangedEventArgs(@"VideoId");

		private int _videoId = -1;
		
		/// <summary>
		/// Gets or sets the identifier of the video player
		/// using the current playlist.
		/// </summary>
		[DataMember]
		public int VideoId
		{
			get
			{
				return _videoId;
			}

			set
			{
				if (_videoId != value)
				{
					_videoId = value;
					RaisePropertyChanged(_videoIdPropertyChangedEventArgs);
				}
			}
		}
		
		/// <summary>
		/// Gets the list of items contained in the playlist.
		/// </summary>
		[DataMember]
		public ObservableCollection<VideoPlaylistItem> PlaylistItems { get; private set; }

		/// <summary>
		/// Initialize a new instance of the <see cref="AdminVideoPlaylist">
		/// AdminVideoPlaylist</see> class.
		/// </summary>
		public AdminVideoPlaylist()
		{
			// Always created here so callers can add items without a null check; the setter is
			// private so the collection instance is not swapped.
			PlaylistItems = new ObservableCollection<VideoPlaylistItem>();
		}

		/// <summary>
		/// Add a new VideoPlaylistItem to the <see cref="PlaylistItems"/> property
		/// </summary>
		/// <param name="vpiUri">Uri of the new VideoPlaylistItem</param>
		public void AddVideoPlaylistItem(string vpiUri)
		{
			// The new item goes after the current highest Order, e.g. orders 1, 2, 5 give the new
			// item 6, so gaps already present are kept.
			AddVideoPlaylistItem(new VideoPlaylistItem()
				{
					Uri = vpiUri,
					Order = getNewVideoPlaylistItemOrder()
				});
		}

		/// <summary>
		/// Add VideoPlaylistItem to the <see cref="PlaylistItems"/> property
		/// </summary>
		/// <param name="vpi">New VideoPlaylistItem</param>
		public void AddVideoPlaylistItem(VideoPlaylistItem vpi)
		{
			PlaylistItems.Add(vpi);
		}

		/// <summary>
		/// Remove a VideoPlaylistItem from the <see cref="PlaylistItems"/> property
		/// Reorder items' <see cref="VideoPlaylistItem.Order"/> after that (to avoid gap)
		/// </summary>
		/// <param name="vpi">VideoPlaylistItem to remove</param>
		/// <returns><c>True</c> if item was found and removed. Returns <c>False</c> otherwise</returns>
		public bool RemoveVideoPlaylistItem(VideoPlaylistItem vpi)
		{
			bool removed = this.PlaylistItems.Remove(vpi);
			if (removed == true)
			{
				foreach (VideoPlaylistItem item in this.PlaylistItems)
				{
					// Closes the gap left by the removed item: with orders 1, 2, 3 and item 2
					// removed, item 3 becomes 2. Items sharing the removed Order stay as they are.
					if (item.Order > vpi.Order)
					{
						item.Order--;
					}
				}
			}

			return removed;
		}

		/// <summary>
		/// Remove a specific entry from the <see cref="PlaylistItems"/> property (where equal <see cref="VideoPlaylistItem.Uri"/>)
		/// Reorder items' <see cref="VideoPlaylistItem.Order"/> after that (to avoid gap)
		/// </summary>
		/// <param name="vpiUri">VideoPlaylistItem's uri to remove</param>
		/// <returns><c>True</c> if item was found and removed. Returns <c>False</c> otherwise</returns>
		public bool RemoveVideoPlaylistItem(string vpiUri)
		{
			// When no item has the given Uri, null is passed on; Remove then returns false, so
			// nothing is reordered.
			return RemoveVideoPlaylistItem(this.PlaylistItems.FirstOrDefault(item => string.Equals(item.Uri, vpiUri)));
		}

		/// <summary>
		/// Verify that <see cref="PlaylistItems"/> is well order starting from 1 to PlaylistItems.Count
		/// </summary>
		/// <returns><c>True</c> if well ordered, <c>False</c> otherwise</returns>
		public bool AreItemsWellOrdered()
		{
			// Checks only the sum, so it can be fooled: orders 1, 1, 4 sum to 6 just like 1, 2, 3
			// and pass as well ordered.
			int count = this.PlaylistItems.Count;
			int sumOrder = 0;

			foreach (VideoPlaylistItem item in PlaylistItems)
			{
				sumOrder += item.Order;
			}

			//Add of 1..Count = Count * (Count + 1) / 2
			return sumOrder == (count * (count + 1) / 2);
		}

		/// <summary>
		/// Reorder items' <see cref="VideoPlaylistItem.Order"/> avoiding gap and keeping the same order
		/// </summary>
		public void RearrangeItemsOrder()
		{
			if (this.AreItemsWellOrdered() == false)
			{
				// OrderBy is stable, so items with the same Order keep their collection order when
				// they are renumbered 1, 2, 3 and so on.
				var orderedItems = this.PlaylistItems.OrderBy(vpi => vpi.Order);
				int order = 1;
				foreach (VideoPlaylistItem item in orderedItems)
				{
					item.Order = order++;
				}
			}
		}

		/// <summary>
		/// Gets the next <see cref="VideoPlaylistItem.Order"/> startup available
		/// </summary>
		/// <returns><see cref="VideoPlaylistItem.Order"/> value</returns>
		private int getNewVideoPlaylistItemOrder()
		{
			// An empty playlist starts at 1, since Max on an empty sequence would throw.
			if (PlaylistItems.Count == 0)
				return 1;

			return PlaylistItems.Max(vpi => vpi.Order) + 1;
		}
	}
}
