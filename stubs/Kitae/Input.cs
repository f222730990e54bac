// Stand-in for the Kitae engine: it draws nothing and plays no sound.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Kitae
{
    /// <summary>
    /// There is no window: the caller sets which buttons of a device are down. A button that goes
    /// down is "pressed" until the end of the next frame's update, or until FlushInput.
    /// </summary>
    internal class ButtonStates<T>
    {
        private readonly HashSet<T> down = new HashSet<T>();
        private readonly HashSet<T> pressed = new HashSet<T>();

        internal void Set(T button, bool isDown)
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

        internal bool IsDown(T button)
        {
            return down.Contains(button);
        }

        internal bool IsPressed(T button)
        {
            return pressed.Contains(button);
        }

        internal void Flush()
        {
            pressed.Clear();
        }
    }

    /// <summary>
    /// The keys, set by the caller.
    /// </summary>
    public class KeyboardManager
    {
        private readonly ButtonStates<Keys> keys = new ButtonStates<Keys>();

        public void SetKeyDown(Keys key, bool isDown)
        {
            keys.Set(key, isDown);
        }

        public bool IsKeyDown(Keys key)
        {
            return keys.IsDown(key);
        }

        public bool IsKeyPressed(Keys key)
        {
            return keys.IsPressed(key);
        }

        internal void Flush()
        {
            keys.Flush();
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
    }

    /// <summary>
    /// A game pad whose buttons the caller sets; pressed as for keys.
    /// </summary>
    public class Pad
    {
        private readonly ButtonStates<Buttons> buttons = new ButtonStates<Buttons>();

        public Vector2 ThumbStickTolerance { get; set; }

        public bool APressed { get { return buttons.IsPressed(Buttons.A); } }

        public bool BPressed { get { return buttons.IsPressed(Buttons.B); } }

        public bool DPadLeftPressed { get { return buttons.IsPressed(Buttons.DPadLeft); } }

        public bool DPadRightPressed { get { return buttons.IsPressed(Buttons.DPadRight); } }

        public bool LeftThumbStickLeftPressed { get { return buttons.IsPressed(Buttons.LeftThumbstickLeft); } }

        public bool LeftThumbStickRightPressed { get { return buttons.IsPressed(Buttons.LeftThumbstickRight); } }

        public void SetButtonDown(Buttons button, bool isDown)
        {
            buttons.Set(button, isDown);
        }

        public bool IsButtonDown(Buttons button)
        {
            return buttons.IsDown(button);
        }

        public bool IsButtonPressed(Buttons button)
        {
            return buttons.IsPressed(button);
        }

        internal void Flush()
        {
            buttons.Flush();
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
