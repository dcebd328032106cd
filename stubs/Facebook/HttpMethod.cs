// Stand-in for the Facebook SDK's HTTP verb of a Graph API call (FB.API).
namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}
