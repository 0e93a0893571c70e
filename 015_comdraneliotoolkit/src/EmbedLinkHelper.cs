/*
 * Turns a page or player URL from a known host into a URL that can be placed in a frame, and
 * reports which kind of host it came from. The first overload parses the input as an absolute URI,
 * lower-cases its host and switches on it. Each case either passes the original string through,
 * rebuilds the path and query into an embed form, or rejects the shape and breaks to the shared
 * ending that returns false with a null URL. Input that is not an absolute URI is accepted only as
 * one kind of iframe tag. The second overload adds a highlight kind on success, and JsonUrl holds
 * the one field read from a resolve reply.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using com.dranelio.enums;

namespace com.dranelio.toolkit
{
public static class EmbedLinkHelper
{
    /// <summary> Tries to get the embed URL for the specified source URL. </summary>
    /// <param name="url">
    /// The URL of the page on which the embedded object is located or the URL of an embedded
    /// object.
    /// </param>
    /// <param name="embedUrl">
    /// When this method returns, contains the URL that may be used to directly obtain the embedded
    /// object, if found; otherwise null.
    /// </param>
    /// <param name="embedtype">
    /// When this method returns, contains the type of the embedded object.
    /// </param>
    /// <returns>
    /// true if the specified URL is known and its embedded object object could be parsed; otherwise
    /// false.
    /// </returns>
    public static bool TryParseEmbeddedUrl(string url, out string embedUrl, out EmbedType embedtype)
    {
        Uri uri = null;
        embedtype = EmbedType.None;
        // Relative or malformed text fails here and is only tried against the iframe prefix below.
        // The cases rely on Segments, where the root "/" is element 0 and each later element keeps
        // its trailing slash; for example, /p/abc/ gives "/", "p/", "abc/".
        if (Uri.TryCreate(url, UriKind.Absolute, out uri))
        {
            // The case labels are all lower case, so the host is lower-cased before matching; path
            // and query tests below are case-sensitive unless they lower-case the text themselves.
            string host = uri.Host.ToLowerInvariant();
            switch (host)
            {
                // Acast hosts are accepted with any path and returned unchanged.
                case "player.acast.com":
                case "embed.acast.com":
                    embedtype = EmbedType.Acast;
                    embedUrl = uri.OriginalString;
                    return true;

                case "vk.com":
                    embedtype = EmbedType.Vk;
                    embedUrl = uri.OriginalString;
                    // The hash test looks at the whole lower-cased URL. Without a hash the method
                    // returns false, but embedUrl still holds the original string instead of the
                    // shared null.
                    if (!uri.OriginalString.ToLower().Contains("hash="))
                    {
                        // Hash is mandatory to play the video
                        return false;
                    }
                    // Needs a first path segment; vk.com with no path has only the root segment
                    // and breaks to null and false.
                    if (uri.Segments.Length >= 2)
                    {
                        string path = "";
                        var rex = new Regex("[?&]");
                        // Query starts with "?", so splitting on ? and & gives an empty first
                        // element, which no kept prefix matches.
                        var parameters = rex.Split(uri.Query);
                        var paramsToKeep = new List<string>();
                        if (uri.Segments[1].StartsWith("wall"))
                        {
                            paramsToKeep = new List<string> { "hash=" };
                            path = string.Format("https://vk.com/{0}", uri.Segments[1].Replace("/", ""));
                        }
                        else if (uri.Segments[1].StartsWith("video_ext.php"))
                        {
                            // Player links keep oid, id and hash in their original order, so
                            // ?oid=-1&id=5&hash=h&hd=2 becomes ?oid=-1&id=5&hash=h.
                            paramsToKeep = new List<string> { "oid=", "id=", "hash=" };
                            path = "https://vk.com/video_ext.php";
                        }
                        else
                        {
                            // Any other path returns false with embedUrl left as the original
                            // string.
                            return false;
                        }
                        var parametersClean = string.Empty;
                        foreach (var param in parameters)
                        {
                            var paramLC = param.ToLower();
                            // The prefix test uses the lower-cased parameter, but the parameter is
                            // appended with its original case and value.
                            if (paramsToKeep.Any(x => paramLC.StartsWith(x)))
                            {
                                parametersClean = string.Format("{0}{1}&", parametersClean, param);
                            }
                        }
                        if (parametersClean.Length > 0)
                        {
                            // Drops the trailing & left by the loop; if nothing was kept, the URL
                            // ends in a bare ?.
                            parametersClean = parametersClean.Substring(0, parametersClean.Length - 1);
                        }
                        embedUrl = string.Format("{0}?{1}", path, parametersClean);
                        return true;
                    }
                    break;

                // Accepted with any path and returned unchanged.
                case "videogenetic.com":
                case "www.videogenetic.com":
                    embedtype = EmbedType.VideoGenetic;
                    embedUrl = uri.OriginalString;
                    return true;

                case "www.twitch.tv":
                    // https://www.twitch.tv/lckengf
                    embedtype = EmbedType.Twitch;
                    if (uri.Segments.Length == 2)
                    {
                        embedUrl = uri.OriginalString + "/embed";
                        return true;
                    }
                    if (uri.Segments.Length == 3 && uri.Segments[2] == "embed")
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "www.playbuzz.com":
                case "playbuzz.com":
                case "app.ex.co":
                    // All three hosts are accepted with any path and returned unchanged.
                    embedtype = EmbedType.PlayBuzz;
                    embedUrl = uri.OriginalString;
                    return true;
                case "www.90min.com":
                    // https://www.90min.com/posts/5119248-transformation-completed-andre-silva-strikes-to-give-eintracht-frankfurt-the-upper-hand-against-benfica
                    embedtype = EmbedType.NinetyMin;
                    // Needs two or more path segments, with posts as the first or the second; a
                    // matching URL is kept unchanged.
                    if (uri.Segments.Length >= 3
                        && (uri.Segments[1].TrimEnd('/') == "posts" || uri.Segments[2].TrimEnd('/') == "posts"))
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "www.qzzr.com":
                    embedtype = EmbedType.Qzzr;
                    if (uri.Segments.Length == 4)
                    {
                        //from user to frame
                        embedUrl = "https://" + host + uri.Segments[0] + uri.Segments[1] + uri.Segments[3];
                        return true;
                    }
                    else if (uri.Segments.Length == 3)
                    {
                        // Two path segments are taken as the frame form and kept unchanged.
                        embedUrl = uri.OriginalString; ;
                        return true;
                    }
                    break;

                case "www.sporcle.com":
                    embedtype = EmbedType.Sporcle;
                    // Needs a path and a non-empty query; the path itself is then discarded.
                    if(uri.Segments.Length >= 2 && uri.Query != null && uri.Query.Length > 0)
                    {
                        // handle hostname, site and query string separately

                        var rex = new Regex("[?&]");
                        var parameters = rex.Split(uri.Query);
                        var paramsToKeep = new List<string> { "v=", "pm", "gid=", "fid=" };
                        var parametersClean = string.Empty;
                        foreach (var param in parameters)
                        {
                            var paramLC = param.ToLower();
                            if (paramsToKeep.Any(x => paramLC.StartsWith(x)))
                            {
                                parametersClean = string.Format("{0}{1}&", parametersClean, param);
                            }
                        }
                        if (parametersClean.Length > 0)
                        {
                            parametersClean = parametersClean.Substring(0, parametersClean.Length - 1);
                        }
                        embedUrl = string.Format("{0}://{1}/framed/?{2}", uri.Scheme, host, parametersClean);
                        return true;
                    }
                    break;
                    
                case "players.brightcove.net":
                    {
                        embedtype = EmbedType.Brightcove;
                        // The dots are unescaped, so they match any character. The match is
                        // case-sensitive against the original text and runs from the host name to
                        // the end, so the result is the input with its scheme forced to https.
                        var regexBrightCove = new Regex(@"(players.brightcove.net.+)");
                        var matchBrightCove = regexBrightCove.Match(uri.OriginalString);
                        if (matchBrightCove.Success)
                        {
                            embedUrl = string.Format("https://{0}", matchBrightCove.Value);
                            return true;
                        }
                    }
                    // A failed match falls out of the block to this break, giving null and false.
                    break;
                    
                case "youtu.be":
                case "www.youtube.com":
                    // https://www.youtube.com/watch?v=_lV3-VotA3o
                    // https://www.youtube.com/embed/_lV3-VotA3o
                    // https://youtu.be/XvSAr4gi4SM
                    // https://youtu.be/XvSAr4gi4SM?t=02m01s
                    embedtype = EmbedType.YouTube;
                    string startParam = "";
                    if (url.Contains("#t="))
                    {
                        var tIndex = url.IndexOf("#t=") + 3 ;
                        var tStamp = url.Substring(tIndex, url.Length - tIndex);
                        startParam = string.Format("?start={0}", tStamp);
                    }
                    if (uri.Segments.Length > 1 && host == "www.youtube.com")
                    {
                        // The first path segment picks the form; TrimEnd makes "embed/" compare
                        // equal to the embed label.
                        var action = uri.Segments[1].TrimEnd('/');
                        switch (action)
                        {
                            case "watch":
                                var query = new QueryStringCollection(uri.Query);
                                // The video id comes from the v parameter; all other query
                                // parameters are dropped.
                                var ytid = query["v"];
                                if (string.IsNullOrEmpty(ytid))
                                {
                                    // This break leaves only the inner switch; control then
                                    // reaches the outer break and the shared null and false
                                    // ending.
                                    break;
                                }
                                else
                                {
                                    embedUrl = string.Format("{0}://www.youtube.com/embed/{1}{2}", uri.Scheme, ytid, startParam);
                                    return true;
                                }
                            case "embed":
                                // For /embed/ID the segments are "/", "embed/", "ID", so
                                // Segments[2] is the id; the original query is replaced by the
                                // start parameter, if there is one.
                                embedUrl = string.Format("{0}://www.youtube.com/embed/{1}{2}", uri.Scheme, uri.Segments[2], startParam);
                                return true;
                            default:
                                break;
                        }
                    }
                    else if (host == "youtu.be" && uri.Segments.Length == 2)
                    {
                        embedUrl = string.Format("{0}://www.youtube.com/embed/{1}{2}", uri.Scheme, uri.Segments[1], startParam);
                        return true;
                    }
                    break;

                case "www.dailymotion.com":
                    // http://www.dailymotion.com/video/x3e1cj9_voiture-se-prend-pour-un-avion-par-des-chicanes_news
                    // http://www.dailymotion.com/embed/video/x3e1cj9_voiture-se-prend-pour-un-avion-par-des-chicanes_news
                    // http://www.dailymotion.com/embed/video/x3e1cj9
                    embedtype = EmbedType.Dailymotion;
                    if (uri.Segments.Length > 2)
                    {
                        // The id is the segment after video/, wherever it sits, so both /video/ID
                        // and /embed/video/ID are accepted.
                        int i = Array.IndexOf(uri.Segments, "video/");
                        if (i >= 0 && uri.Segments.Length > i + 1)
                        {
                            var vid = uri.Segments[i + 1];
                            // The title after the first underscore is cut, so x3e1cj9_voiture-...
                            // becomes x3e1cj9; an underscore at position 0 leaves the id whole.
                            // The output scheme is always https.
                            var u = vid.IndexOf('_');
                            if (u > 0)
                            {
                                vid = vid.Remove(u);
                            }
                            embedUrl = "https://www.dailymotion.com/embed/video/" + vid;
                            return true;
                        }
                    }
                    break;

                case "www.wat.tv":
                case "wat.tv":
                    // http://www.wat.tv/embedframe/73382571dd1b-hd-Ony7wg
                    embedtype = EmbedType.Wat;
                    // Only /embedframe/ID is accepted, and it is returned unchanged.
                    if (uri.Segments.Length == 3 && uri.Segments[1].TrimEnd('/') == "embedframe")
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "www.vimeo.com":
                case "vimeo.com":
                    // https://vimeo.com/69039195
                    // http://player.vimeo.com/video/69039195
                    // https://player.vimeo.com/video/69039195?autoplay=1&autopause=0
                    embedtype = EmbedType.Vimeo;
                    if (uri.Segments.Length == 2)
                    {
                        var vid = uri.Segments[1];
                        embedUrl = "http://player.vimeo.com/video/" + vid;
                        return true;
                    }
                    break;

                case "player.vimeo.com":
                    // http://player.vimeo.com/video/69039195
                    // https://player.vimeo.com/video/69039195?autoplay=1&autopause=0
                    embedtype = EmbedType.Vimeo;
                    // Player URLs of the form /video/ID are kept with their query.
                    if (uri.Segments.Length == 3 && uri.Segments[1].TrimEnd('/') == "video")
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "www.facebook.com":
                    embedtype = EmbedType.Facebook;
                    if (uri.Segments.Length >= 2)//Facebook URIs seem fine as is, with no further change needed
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "vine.co":
                    embedtype = EmbedType.Vine;
                    // /v/ID gives three segments and gets /embed/simple appended. The five-segment
                    // form must already end in embed/simple; TrimEnd there applies only to the
                    // last segment, so a trailing slash after simple is also accepted.
                    if (uri.Segments.Length == 3)
                    {
                        if (uri.Segments[1].TrimEnd('/') != "v")
                            break;
                        embedUrl = uri.OriginalString + "/embed/simple";
                        return true;
                    }
                    else if (uri.Segments.Length == 5 && uri.Segments[1].TrimEnd('/') == "v"
                        && uri.Segments[3] + uri.Segments[4].TrimEnd('/') == "embed/simple")
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "instagram.com":
                case "www.instagram.com":
                    embedtype = EmbedType.Instagram;
                    if (uri.Segments.Length == 3)
                    {
                        //https://instagram.com/p/zX_lH7CTky/
                        if (uri.Segments[1].TrimEnd('/') != "p")
                            break;
                        if (uri.Segments[2].Contains("/"))
                        {
                            embedUrl = uri.OriginalString + "embed";
                        }
                        else
                        {
                            embedUrl = uri.OriginalString + "/embed";
                        }
                        return true;
                    }
                    else if (uri.Segments.Length == 4 && uri.Segments[1].TrimEnd('/') == "p"
                        && uri.Segments[3].TrimEnd('/') == "embed")
                    {
                        // Posts already in /p/ID/embed form are kept unchanged.
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "www.flickr.com":
                    embedtype = EmbedType.Flickr;
                    // /photos/USER/ID gives four segments; player or /player is appended depending
                    // on the trailing slash, as for Instagram.
                    if (uri.Segments.Length == 4)
                    {
                        if (uri.Segments[1].TrimEnd('/') != "photos")
                            break;
                        //Android app sharing difference - makes URL with '/' at end
                        if (uri.Segments[3].Contains("/"))
                        {
                            embedUrl = uri.OriginalString + "player";
                        }
                        else
                        {
                            embedUrl = uri.OriginalString + "/player";
                        }
                        return true;
                    }
                    else if (uri.Segments.Length == 5 && uri.Segments[1].TrimEnd('/') == "photos"
                        && uri.Segments[4].TrimEnd('/') == "player")
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "soundcloud.com":
                    embedtype = EmbedType.SoundCloud;
                    // Track pages of the form /USER/TRACK are resolved through the public resolve
                    // endpoint with a blocking HTTP call made inside this method.
                    if (uri.Segments.Length == 3)
                    {
                        string soundCloudApiId = "";
                        string soundCloudResolveUrl = "http://api.soundcloud.com/resolve.json?url=" + uri + "&client_id=YOUR_SOUNDCLOUD_CLIENT_ID";
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(soundCloudResolveUrl);
                        request.Method = "POST";
                        request.ContentType = "application/json";
                        // The request and its stream are created before the try, so failures there
                        // reach the caller as exceptions; only response and JSON failures below
                        // become a false result.
                        StreamWriter SPwriter = new StreamWriter(request.GetRequestStream(), System.Text.Encoding.ASCII);
                        SPwriter.Write(soundCloudApiId);
                        SPwriter.Close();
                        try
                        {
                            var SPworker = new StreamReader(request.GetResponse().GetResponseStream());
                            var SPresponse = SPworker.ReadToEnd();
                            var vidIds = Newtonsoft.Json.JsonConvert.DeserializeObject<JsonUrl>(SPresponse);
                            // An empty uri in the reply, like any failure inside the try, returns
                            // false with embedUrl set to the original string rather than null.
                            if (!string.IsNullOrEmpty(vidIds.uri))
                            {
                                embedUrl = vidIds.uri;
                                return true;
                            }
                            else
                            {
                                embedUrl = uri.OriginalString;
                                return false;
                            }
                        }
                        catch (System.Exception)
                        {
                            embedUrl = uri.OriginalString;
                            return false;
                        }
                    }
                    break;

                case "api.soundcloud.com":
                    //https://api.soundcloud.com/tracks/193504670&color=1edbb0&theme_color=1edbb0&show_comments=false&auto_play=false&show_playcount=false
                    embedtype = EmbedType.SoundCloud;
                    // Three segments, as in /tracks/ID with its options, are kept unchanged.
                    if (uri.Segments.Length == 3)
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "plus.google.com":
                    //https://plus.google.com/+internet/posts/CC3SrECyY2W
                    embedtype = EmbedType.GooglePlus;
                    // Posts of the form /+NAME/posts/ID have four segments and are kept unchanged.
                    if (uri.Segments.Length == 4)
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "infogr.am":
                    //http://infogr.am/what-color-are-you
                    embedtype = EmbedType.Infogram;
                    if (uri.Segments.Length == 2)
                    {
                        embedUrl = uri.OriginalString; ;
                        return true;
                    }
                    break;

                case "www.pinterest.com":
                case "pinterest.com":
                    //http://pinterest.com/pin/79585529109553173
                    embedtype = EmbedType.Pinterest;
                    // Only the segment count is checked, so any two-segment path such as /pin/ID
                    // is kept.
                    if (uri.Segments.Length == 3)
                    {
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    break;

                case "open.spotify.com":
                case "play.spotify.com":
                    //https://open.spotify.com/track/6ggP0289Y5gonpLBb8wfxB
                    //https://play.spotify.com/track/6TW0YR4oPfxbweh1RCBy94
                    embedtype = EmbedType.Spotify;
                    // Accepted with any path; only an http prefix is rewritten to https.
                    embedUrl = uri.OriginalString.Replace("http://", "https://");
                    return true;

                case "video.nhl.com":
                    //http://video.nhl.com/videocenter/console?id=549178
                    embedtype = EmbedType.NHLVideos;
                    if (uri.Segments.Length == 3)
                    {
                        // console?id=549178 is split around console?id, and the parts
                        // ".../videocenter/" and "=549178" are joined into
                        // .../videocenter/embed?playlist=549178. A URL already holding
                        // embed?playlist is kept unchanged.
                        string[] urlParts = uri.OriginalString.Split(new string[] { "console?id" }, StringSplitOptions.None);
                        if (urlParts.Count() > 1)
                        {
                            embedUrl = urlParts[0] + "embed?playlist" + urlParts[1];
                            return true;
                        }
                        else
                        {
                            urlParts = uri.OriginalString.Split(new string[] { "embed?playlist" }, StringSplitOptions.None);
                            if (urlParts.Count() > 1)
                            {
                                embedUrl = uri.OriginalString;
                                return true;
                            }
                        }

                    }
                    break;

                case "api.dmcloud.net":
                case "embed.francetv.fr":
                case "embedftv-a.akamaihd.net":
                    embedtype = EmbedType.FranceTV;
                    // All three hosts are accepted with any path and returned unchanged.
                    embedUrl = uri.OriginalString;
                    return true;

                case "cdn.knightlab.com":
                    embedtype = EmbedType.Juxtapose;
                    embedUrl = uri.OriginalString;
                    return true;

                case "epl.media.eagleplatform.com":
                    // Parse following formats:
                    // - http://epl.media.eagleplatform.com/index/player?record_id=13024910&player=56e534e12caf8933b00041b7
                    // - http://epl.media.eagleplatform.com/index/player?record_id=13024910&player=56e534e12caf8933b00041b7&auto_play=false&playlist=true
                    {
                        // Requires index/player with a numeric record_id as the first query
                        // parameter. The type is set only on a match, so any other path returns
                        // None.
                        var regexEPL = new Regex(@"index\/player\?record_id=\d+");
                        if (regexEPL.IsMatch(uri.PathAndQuery))
                        {
                            embedtype = EmbedType.Rambler;
                            // Rebuilt with https from the host, path and query, which drops any
                            // fragment.
                            embedUrl = string.Format("https://{0}{1}", uri.Host, uri.PathAndQuery);
                            return true;
                        }
                    }
                    break;
                case "player.ina.fr":
                    // https://player.ina.fr/player/embed/MABE26890597/1/3870db2fe8bbf82aba284d71ead805b9/636b7343
                    {
                        embedtype = EmbedType.Ina;
                        // Needs at least five path segments after the root, as in the example; the
                        // URL is then kept with its scheme forced to https.
                        if (uri.Segments.Length >= 6)
                        {
                            if (uri.Scheme.ToLower() == "https")
                            {
                                embedUrl = uri.OriginalString;
                            }
                            else if (uri.OriginalString.Contains("://"))
                            {
                                embedUrl = "https://" + uri.OriginalString.Split(new[] { "://" }, 2, StringSplitOptions.None)[1];
                            }
                            else
                            {
                                embedUrl = "https://" + uri.OriginalString;
                            }
                            return true;
                        }
                    }
                    break;
                case "player.mediavitrina.ru":
                    embedtype = EmbedType.MediaVitrina;
                    embedUrl = uri.OriginalString;
                    return true;
                default:
                    // Hosts that pass this name test and have google-maps as the first of at least
                    // two path segments are passed through unchanged.
                    if (host.Contains("dranelio.") && uri.Segments.Length > 2
                            && uri.Segments[1].TrimEnd('/') == "google-maps")
                    {
                        // The url seems to target a dranelio website (ex: http://www.dranelio.fr/google-maps/giant&guermantes)
                        embedtype = EmbedType.GoogleMaps;
                        embedUrl = uri.OriginalString;
                        return true;
                    }
                    else if (host.Contains("screen.yahoo."))
                    {
                        // http://screen.yahoo.com/fetiche-coupe-italie-033-123931282.html
                        // http://screen.yahoo.com/fetiche-coupe-italie-033-123931282.html?format=embed
                        embedtype = EmbedType.YahooScreen;
                        const string suffix = ".html";
                        // The URL is cut just after the first .html and ?format=embed is appended,
                        // so ...-123931282.html?format=embed comes back the same. Without .html,
                        // or with .html at the very end, the whole string is kept and the suffix
                        // is still appended.
                        var u = uri.OriginalString.IndexOf(suffix);
                        if (u >= 0)
                            u += suffix.Length;
                        if (u > 0 && uri.OriginalString.Length > u)
                        {
                            embedUrl = uri.OriginalString.Remove(u);
                        }
                        else
                        {
                            embedUrl = uri.OriginalString;
                        }
                        embedUrl = embedUrl + "?format=embed";
                        return true;
                    }
                    else if (Regex.IsMatch(host, @"^e-?\d+c\d+ch\d+"))
                    {
                        embedtype = EmbedType.Program;
                        embedUrl = host;
                        return true;
                    }
                    break;
            }
        }
        else if (url.StartsWith("<iframe src=\"http://www.wat.tv/embedframe/"))
        {
            embedtype = EmbedType.Wat;
            var sub = url.Remove(0, 13);
            var i = sub.IndexOf('"');
            if (i > 0)
            {
                embedUrl = sub.Remove(i);
                return true;
            }
        }
        // Shared ending for breaks out of the switch, for an iframe tag with no closing quote, and
        // for all other unmatched input.
        embedUrl = null;
        return false;
    }

        /// <summary>
        /// sets highlighttype as well if the video link is recognized as a video which contains a 'highlight'
        /// </summary>
    public static bool TryParseEmbeddedUrl(string url, out string embedUrl, out EmbedType embedtype, out HighlightType highlighttype)
    {
        // default to set argument highlligttype
        highlighttype = HighlightType.None;

        // Every success of the first overload is counted as an embedded video highlight.
        if(TryParseEmbeddedUrl(url, out embedUrl, out embedtype))
        {
            // all videos recognized as highlights for now...
            highlighttype = HighlightType.EmbeddedVideo;
            return true;
        }

        // Clears embedUrl even where the first overload left the original string on failure, so
        // this overload never pairs a URL with false.
        embedUrl = null;
        return false;
    }
}

/// <representation_for>
/// {
/// "uri": "https://w.soundcloud.com/player/?url=https%3A%2F%2Fapi.soundcloud.com%2Ftracks%2F272343213&show_artwork=true"
/// "uri": "https://api.soundcloud.com/tracks/193504670&color=1edbb0&theme_color=1edbb0&show_comments=false&auto_play=false&show_playcount=false"
/// }
/// </representation_for>
public class JsonUrl
{
    /// <summary>
    /// Filled by name from the uri field of the resolve reply; a null or empty value makes the
    /// caller return false.
    /// </summary>
    public string uri { get; set; }
}
}
