// Stand-in for the PlayFab client SDK: the error handed to a call's error callback.
namespace PlayFab
{
    public class PlayFabError
    {
        public int HttpCode;
        public string Error;
        public string ErrorMessage;
    }
}
