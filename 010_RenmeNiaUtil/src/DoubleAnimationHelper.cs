/*
 * Animates a double-valued dependency property on one UIElement or on a list of them, and reports
 * completion through callbacks. In single mode DoAnimation starts a WPF DoubleAnimation, and
 * WhenDoubleAnimationCompleted writes the end value and calls the per-element callback. In list
 * mode a child helper is built for each element and runs in single mode, with its callback routed
 * back to WhenDoubleAnimationOneCompleted. That method counts finishes down and fires the all-done
 * callback on the last one. All elements start together; the increment only lengthens each
 * following duration, so they finish staggered.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace RenmeNia.Util
{
    public class DoubleAnimationHelper
    {
        private UIElement _element;
        private List<UIElement> _elements;
        /// <summary>
        /// Number of child animations still running in list mode; it is set from the list count at
        /// construction and decremented in WhenDoubleAnimationOneCompleted.
        /// </summary>
        private int _ecount;
        private DependencyProperty _property;
        private DoubleAnimation anim;
        private DoubleAnimationFinished _cb;
        private DoubleAnimationFinishedAll _cbAll;
        /// <summary>
        /// Read by the completion handler to pin the property at its final value.
        /// </summary>
        private double _endvalue;
        private int _milliseconds;
        /// <summary>
        /// Added to the duration of each later element in list mode; it is zero unless the
        /// six-argument constructor sets it.
        /// </summary>
        private int _increment;

        public DoubleAnimationHelper(UIElement element, DependencyProperty property, int milliseconds, DoubleAnimationFinished cb)
        {
            _element = element;
            _property = property;
            _milliseconds = milliseconds;
            _increment = 0;
            _cb = cb;
        }

        public DoubleAnimationHelper(List<UIElement> elements, DependencyProperty property, int milliseconds, DoubleAnimationFinished cb, DoubleAnimationFinishedAll cbAll)
        {
            _elements = elements;
            // For an empty list this is zero, no child animation runs, and the all-done callback
            // is never invoked.
            _ecount = _elements.Count;
            _property = property;
            _milliseconds = milliseconds;
            _increment = 0;
            _cb = cb;
            _cbAll = cbAll;
        }

        public DoubleAnimationHelper(List<UIElement> elements, DependencyProperty property, int milliseconds, int increment, DoubleAnimationFinished cb, DoubleAnimationFinishedAll cbAll) : this(elements, property, milliseconds, cb, cbAll)
        {
            _increment = increment;
        }

        private void oAnimateValue(double startvalue, double endvalue)
        {
            _endvalue = endvalue;
            if (_element != null)
            {
                DoAnimation(_element, startvalue, endvalue, _milliseconds, new EventHandler(WhenDoubleAnimationCompleted));
            }
            else
            {
                int ms = _milliseconds;
                foreach (var el in _elements)
                {
                    // Each child is a single-element helper whose callback is this instance's
                    // method, so the parent counts completions.
                    DoubleAnimationHelper anim = new DoubleAnimationHelper(el, _property, ms,
                       new DoubleAnimationFinished(WhenDoubleAnimationOneCompleted));
                    anim.AnimateValue(startvalue, endvalue);
                    // With 200 ms and an increment of 50, three elements get durations of 200, 250
                    // and 300 ms.
                    ms += _increment;
                }
            }
        }

        private void oAnimateValues(List<double> startvalues, List<double> endvalues)
        {
            // Checked before any animation starts, so a count mismatch leaves every element
            // untouched.
            if (_elements.Count != startvalues.Count || _elements.Count != endvalues.Count)
            {
                throw new Exception("DoubleAnimationHelper.AnimateValues : argument error");
            }

            int ms = _milliseconds;
            for (int i = 0; i < _elements.Count; i++)
            {
                DoubleAnimationHelper anim = new DoubleAnimationHelper(_elements[i], _property, ms,
                   new DoubleAnimationFinished(WhenDoubleAnimationOneCompleted));
                anim.AnimateValue(startvalues[i], endvalues[i]);
                ms += _increment;
            }
        }

        private void DoAnimation(UIElement el, double startvalue, double endvalue, int milliseconds, EventHandler h)
        {
            anim = new DoubleAnimation();
            // Stop makes the property fall back to its base value when the animation ends, which
            // is why the completion handler sets the end value explicitly.
            anim.FillBehavior = FillBehavior.Stop;
            anim.Duration = new Duration(TimeSpan.FromMilliseconds(milliseconds));
            anim.From = startvalue;
            anim.To = endvalue;
            anim.Completed += h;
            _element.BeginAnimation(_property, anim);
        }

        private void WhenDoubleAnimationCompleted(object sender, EventArgs e)
        {
            _element.SetValue(_property, _endvalue);
            if (_cb != null)
            {
                // Invoked before the reference is cleared, so the callback receives the element.
                _cb.Invoke(_element);
            }
            _element = null;
        }

        private void WhenDoubleAnimationOneCompleted(UIElement el)
        {
            if (_cb != null)
            {
                _cb.Invoke(el);
            }
            // Only the completion that brings the count to zero reports the whole list, then drops
            // the callbacks and the list.
            if (--_ecount == 0)
            {
                if (_cbAll != null)
                {
                    _cbAll.Invoke(_elements);
                }
                _cbAll = null;
                _cb = null;
                _element = null;
                _elements = null;
            }
        }

        private static DoubleAnimationHelper NewDoubleAnimationHelper(UIElement element, DependencyProperty property, int milliseconds, DoubleAnimationFinished cb)
        {
            return new DoubleAnimationHelper(element, property, milliseconds, cb);
        }

        private static DoubleAnimationHelper NewDoubleAnimationHelper(List<UIElement> element, DependencyProperty property, int milliseconds, int increment, DoubleAnimationFinished cb, DoubleAnimationFinishedAll cbAll)
        {
            return new DoubleAnimationHelper(element, property, milliseconds, increment, cb, cbAll);
        }

        private static DoubleAnimationHelper NewDoubleAnimationHelper(List<UIElement> element, DependencyProperty property, int milliseconds, DoubleAnimationFinished cb, DoubleAnimationFinishedAll cbAll)
        {
            return new DoubleAnimationHelper(element, property, milliseconds, cb, cbAll);
        }

        public virtual void AnimateValue(double startvalue, double endvalue)
        {
            oAnimateValue(startvalue, endvalue);
        }

        public virtual void AnimateValues(List<double> startvalues, List<double> endvalues)
        {
            oAnimateValues(startvalues, endvalues);
        }
    }
}
