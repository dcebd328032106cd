// Stand-in for the Facebook SDK's call result: the answer's text, an error (null on success) and
// the texture of a picture request.
using UnityEngine;

namespace Facebook
{
    /// <summary>
    /// Made only by the stand-in's FB.
    /// </summary>
    public class FBResult
    {
        public string Text { get; private set; }
        public string Error { get; private set; }
        public Texture2D Texture { get; private set; }

        internal FBResult(string _Text, string _Error, Texture2D _Texture)
        {
            Text = _Text;
            Error = _Error;
            Texture = _Texture;
        }

        internal static FBResult Ok(string _Text)
        {
            return new FBResult(_Text, null, null);
        }

        internal static FBResult Fail(string _Error)
        {
            return new FBResult(string.Empty, _Error, null);
        }
    }
}
