/*
 * Carries technical details of one audio track and one video track, each tied to a video by
 * VideoId and to a track by TrackId. Neither class raises change notifications or carries
 * data-contract attributes, so the compare-before-store in each setter only skips an identical
 * assignment and has no other effect. VideoId starts at -1 in both classes, while other numbers
 * start at 0 and strings at null until assigned.
 */
namespace com.dranelio.business.admin
{
	/// <summary>
	/// Audio track record with codec, bit rate and sampling rate; this code fixes no units for the
	/// rates.
	/// </summary>
	public class AdminMediaInfoAudio
	{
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
				}
			}
		}

		public int TrackId
		{
			get
			{
				return _trackId;
			}
			set
			{
				if (_trackId != value)
				{
					_trackId = value;
				}
			}
		}

		public string Codec
		{
			get
			{
				return _codec;
			}
			set
			{
				if (_codec != value)
				{
					_codec = value;
				}
			}
		}

		public int BitRate
		{
			get
			{
				return _bitRate;
			}
			set
			{
				if (_bitRate != value)
				{
					_bitRate = value;
				}
			}
		}

		public int SamplingRate
		{
			get
			{
				return _samplingRate;
			}
			set
			{
				if (_samplingRate != value)
				{
					_samplingRate = value;
				}
			}
		}

		/// <summary>
		/// VideoId defaults to -1, not 0, while TrackId and the rates default to 0.
		/// </summary>
		private int _videoId = -1;
		private int _trackId;
		private string _codec;
		private int _bitRate;
		private int _samplingRate;
	}

	public class AdminMediaInfoVideo
	{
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
				}
			}
		}

		public int TrackId
		{
			get
			{
				return _trackId;
			}
			set
			{
				if (_trackId != value)
				{
					_trackId = value;
				}
			}
		}

		public int Height
		{
			get
			{
				return _height;
			}
			set
			{
				if (_height != value)
				{
					_height = value;
				}
			}
		}

		public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				if (_width != value)
				{
					_width = value;
				}
			}
		}

		public double FrameRate
		{
			get
			{
				return _frameRate;
			}
			set
			{
				// FrameRate is a double so fractional rates such as 29.97 fit, and the exact
				// inequality test treats 29.97 and 29.970001 as different values.
				if (_frameRate != value)
				{
					_frameRate = value;
				}
			}
		}

		public string Codec
		{
			get
			{
				return _codec;
			}
			set
			{
				if (_codec != value)
				{
					_codec = value;
				}
			}
		}

		public string Container
		{
			get
			{
				return _container;
			}
			set
			{
				if (_container != value)
				{
					_container = value;
				}
			}
		}

		public string ScanType
		{
			get
			{
				return _scanType;
			}
			set
			{
				if (_scanType != value)
				{
					_scanType = value;
				}
			}
		}

		public int BitRate
		{
			get
			{
				return _bitRate;
			}
			set
			{
				if (_bitRate != value)
				{
					_bitRate = value;
				}
			}
		}

		public string Md5CheckSum
		{
			get
			{
				return _md5CheckSum;
			}
			set
			{
				if (_md5CheckSum != value)
				{
					_md5CheckSum = value;
				}
			}
		}

		/// <summary>
		/// FileSize is a long, so sizes above int.MaxValue (2,147,483,647) fit.
		/// </summary>
		public long FileSize
		{
			get
			{
				return _fileSize;
			}
			set
			{
				if (_fileSize != value)
				{
					_fileSize = value;
				}
			}
		}

		/// <summary>
		/// Same defaults as the audio class: VideoId -1, other numbers 0, strings null.
		/// </summary>
		private int _videoId = -1;
		private int _trackId;
		private int _height;
		private int _width;
		private double _frameRate;
		private string _codec;
		private string _container;
		private string _scanType;
		private int _bitRate;
		private string _md5CheckSum;
		private long _fileSize;
	}
}
