// Stand-in for Tweetinvi 4.x (static API): only the members DrareRa calls. It reaches no Twitter
// service: searches find no tweets, the stream receives none, no account is signed in and sign-in
// cannot complete.
using Tweetinvi.Events;
using Tweetinvi.Models;
using Tweetinvi.Models.Entities;
using Tweetinvi.Parameters;
using Tweetinvi.Streaming;

namespace Tweetinvi
{
    public static class Stream
    {
        public static IFilteredStream CreateFilteredStream() => new FilteredStream();
    }

    public static class Search
    {
        public static IEnumerable<ITweet> SearchTweets(ISearchTweetsParameters parameters) => new List<ITweet>();
    }

    public static class Account
    {
        public static IAccountSettings GetCurrentAccountSettings() => null;
    }

    public static class Auth
    {
        public static ITwitterCredentials ApplicationCredentials { get; set; }
        public static ITwitterCredentials Credentials { get; set; }
    }

    public static class AuthFlow
    {
        /// <summary>
        /// Sends no request: the URL is about:blank, where the real call returns Twitter's
        /// authorization page.
        /// </summary>
        public static IAuthenticationContext InitAuthentication(IConsumerCredentials appCredentials, string callbackURL = null)
            => new AuthenticationContext { AuthorizationURL = "about:blank" };

        public static ITwitterCredentials CreateCredentialsFromCallbackURL(string callbackURL, IAuthenticationContext authContext)
            => throw new InvalidOperationException("Twitter sign-in is not available (stand-in).");
    }

    internal class AuthenticationContext : IAuthenticationContext
    {
        public string AuthorizationURL { get; set; }
    }

    internal class FilteredStream : IFilteredStream
    {
        private readonly List<string> tracks = new List<string>();
        /// <summary>
        /// Handlers are discarded on add. The real stream keeps them and calls them for each
        /// matching tweet.
        /// </summary>
        public event EventHandler<MatchedTweetReceivedEventArgs> MatchingTweetReceived { add { } remove { } }
        public ITwitterCredentials Credentials { get; set; }
        public void ClearTracks() => tracks.Clear();
        public void AddTrack(string track) => tracks.Add(track);
        public void StartStreamMatchingAnyCondition() { }
        public void StopStream() { }
    }
}

namespace Tweetinvi.Models
{
    public interface IConsumerCredentials
    {
        string ConsumerKey { get; }
        string ConsumerSecret { get; }
    }

    public interface ITwitterCredentials : IConsumerCredentials
    {
        string AccessToken { get; }
        string AccessTokenSecret { get; }
    }

    public class ConsumerCredentials : IConsumerCredentials
    {
        public ConsumerCredentials(string consumerKey, string consumerSecret) { ConsumerKey = consumerKey; ConsumerSecret = consumerSecret; }
        public string ConsumerKey { get; }
        public string ConsumerSecret { get; }
    }

    public class TwitterCredentials : ConsumerCredentials, ITwitterCredentials
    {
        public TwitterCredentials(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret)
            : base(consumerKey, consumerSecret) { AccessToken = accessToken; AccessTokenSecret = accessTokenSecret; }
        public string AccessToken { get; }
        public string AccessTokenSecret { get; }
    }

    public interface IAuthenticationContext
    {
        string AuthorizationURL { get; }
    }

    public interface IAccountSettings { }

    public interface IUser
    {
        string ScreenName { get; }
    }

    public interface ITweet
    {
        string Text { get; }
        IUser CreatedBy { get; }
        List<Entities.IMediaEntity> Media { get; }
    }

    public enum SearchResultType { Mixed, Recent, Popular }
}

namespace Tweetinvi.Models.Entities
{
    public interface IMediaEntity
    {
        string MediaType { get; }
        string MediaURL { get; }
    }
}

namespace Tweetinvi.Models.DTO.QueryDTO
{
    internal static class QueryDTONamespace { }
}

namespace Tweetinvi.Events
{
    public class MatchedTweetReceivedEventArgs : EventArgs
    {
        public ITweet Tweet { get; set; }
    }
}

namespace Tweetinvi.Parameters
{
    public interface ISearchTweetsParameters
    {
        int MaximumNumberOfResults { get; set; }
        SearchResultType SearchType { get; set; }
    }

    public class SearchTweetsParameters : ISearchTweetsParameters
    {
        public SearchTweetsParameters(string query) { Query = query; }
        public string Query { get; }
        public int MaximumNumberOfResults { get; set; }
        public SearchResultType SearchType { get; set; }
    }
}

namespace Tweetinvi.Streaming
{
    public interface IFilteredStream
    {
        event EventHandler<MatchedTweetReceivedEventArgs> MatchingTweetReceived;
        ITwitterCredentials Credentials { get; set; }
        void ClearTracks();
        void AddTrack(string track);
        void StartStreamMatchingAnyCondition();
        void StopStream();
    }
}
