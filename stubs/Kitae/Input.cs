// Stand-in for the Kitae engine: it draws nothing and plays no sound.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Kitae
{
    /// <summary>
    /// There is no window: the caller sets which keys are down. A key that goes down is "pressed"
    /// until the end of the next frame's update, or until FlushInput.
    /// </summary>
    public class KeyboardManager
    {
        private readonly HashSet<Keys> down = new HashSet<Keys>();
        private readonly HashSet<Keys> pressed = new HashSet<Keys>();

        public void SetKeyDown(Keys key, bool isDown)
        {
            if (!isDown)
            {
                down.Remove(key);
            }
            else if (down.Add(key))
            {
                pressed.Add(key);
            }
        }

        public bool IsKeyDown(Keys key)
        {
            return down.Contains(key);
        }

        public bool IsKeyPressed(Keys key)
        {
            return pressed.Contains(key);
        }

        internal void Flush()
        {
            pressed.Clear();
        }

        internal void EndFrame()
        {
            pressed.Clear();
        }
    }

    /// <summary>
    /// The left button, set by the caller; pressed as for keys.
    /// </summary>
    public class MouseManager
    {
        public bool LeftButtonDown { get; private set; }

        public bool LeftButtonPressed { get; private set; }

        public void SetLeftButtonDown(bool isDown)
        {
            if (isDown && !LeftButtonDown)
            {
                LeftButtonPressed = true;
            }
            LeftButtonDown = isDown;
        }

        internal void Flush()
        {
            LeftButtonPressed = false;
        }

        internal void EndFrame()
        {
            LeftButtonPressed = false;
        }
    }

    /// <summary>
    /// A game pad whose buttons the caller sets; pressed as for keys.
    /// </summary>
    public class Pad
    {
        private readonly HashSet<Buttons> down = new HashSet<Buttons>();
        private readonly HashSet<Buttons> pressed = new HashSet<Buttons>();

        public Vector2 ThumbStickTolerance { get; set; }

        public bool APressed { get { return pressed.Contains(Buttons.A); } }

        public bool BPressed { get { return pressed.Contains(Buttons.B); } }

        public bool DPadLeftPressed { get { return pressed.Contains(Buttons.DPadLeft); } }

        public bool DPadRightPressed { get { return pressed.Contains(Buttons.DPadRight); } }

        public bool LeftThumbStickLeftPressed { get { return pressed.Contains(Buttons.LeftThumbstickLeft); } }

        public bool LeftThumbStickRightPressed { get { return pressed.Contains(Buttons.LeftThumbstickRight); } }

        public void SetButtonDown(Buttons button, bool isDown)
        {
            if (!isDown)
            {
                down.Remove(button);
            }
            else if (down.Add(button))
            {
                pressed.Add(button);
            }
        }

        public bool IsButtonDown(Buttons button)
        {
            return down.Contains(button);
        }

        internal void Flush()
        {
            pressed.Clear();
        }

        internal void EndFrame()
        {
            pressed.Clear();
        }
    }

    /// <summary>
    /// The four pads, by number or by PlayerIndex.
    /// </summary>
    public class PadCollection : ReadOnlyCollection<Pad>
    {
        internal PadCollection() : base(new List<Pad> { new Pad(), new Pad(), new Pad(), new Pad() })
        {
        }

        public Pad this[PlayerIndex index]
        {
            get { return this[(int)index]; }
        }
    }
}
