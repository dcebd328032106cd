// Stand-in for the Facebook SDK's callback types: Init's done and hide-game callbacks, and the
// result callback of Login, API and Feed.
namespace Facebook
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool _IsGameShown);

    public delegate void FacebookDelegate(FBResult _Result);
}
