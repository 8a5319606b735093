// Stand-in for NGUI: AnimationOrTween, the play direction of ActiveAnimation.
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Forward = 1,
    }
}
