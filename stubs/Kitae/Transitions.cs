// Stand-in for the Kitae engine (Kitae.Transitions): it draws nothing and plays no sound.
namespace Kitae.Transitions
{
    /// <summary>
    /// The look of a scene change (KitaeGame.StartTransition); nothing is drawn.
    /// </summary>
    public class Transition
    {
        public Transition(KitaeGame game)
        {
        }
    }

    public class RadialBlurTransition : Transition
    {
        public RadialBlurTransition(KitaeGame game) : base(game)
        {
        }
    }

    public class SaturateTransition : Transition
    {
        public SaturateTransition(KitaeGame game) : base(game)
        {
        }
    }

    public class BloodTransition : Transition
    {
        public BloodTransition(KitaeGame game) : base(game)
        {
        }
    }

    public class TransitionBuffer
    {
        public TransitionBuffer(KitaeGame game)
        {
        }
    }
}
