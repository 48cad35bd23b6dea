// Stand-in for UnityEngine.WrapMode: how an animation (here a spline path) repeats.
namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }
}
