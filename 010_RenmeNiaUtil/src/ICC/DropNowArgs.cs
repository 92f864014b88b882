/*
 * Carries what a drop handler needs: the dropped elements, a Base action, and the drag event,
 * target element and target ELElement, which are passed on to DragArgs.
 */
using System;
using System.Windows;
using RenmeNia.Util.Public;
using RenmeNia.API.icw2elem;

namespace RenmeNia.Util.ICC {
    public class DropNowArgs : DragArgs {
        /// <summary>
        /// Starts with an empty ElementSet, so Elements is not null.
        /// </summary>
        public DropNowArgs() {
            this.Elements = new ElementSet();
        }
        public DropNowArgs(ElementSet elements, Action baseFunc, DragEventArgs args, FrameworkElement target, ELElement targetOh) : base(args, target, targetOh) {
            this.Base = baseFunc;
            this.Elements = elements;
        }
        public Action Base { get; set; }
        public ElementSet Elements { get; set; }
    }
}
