/*
 * Turns an activation in a tool window (double-click or Enter, optionally with Ctrl or Shift) into
 * an action on one element. SelectionAction first makes the element the sole selection and pushes
 * it to the site, then runs commands with null parameters, which therefore act on that selection.
 * Plain activation tries to open the element and falls back to a jump; Ctrl jumps to diagram
 * occurrences and Shift to the default reference.
 */
using System;
using System.Windows;

using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2model;
using RenmeNia.API.icw2class;
using RenmeNia.Util.Command;

using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.ToolWindowSelectionAction
{
    public class ToolWindowSelectionActionHandler
    {
        private static ToolWindowSelectionActionHandler instance = null;

        /// <summary>
        /// Lazily created single shared instance.
        /// </summary>
        public static ToolWindowSelectionActionHandler InstanceOf()
        {
            if (instance == null)
            {
                instance = new ToolWindowSelectionActionHandler();
            }
            return instance;
        }

        public bool SelectionAction(ADClientAble element, ToolWindowSelectionActionState state, IWorkArea window, IToolWorkArea sender, bool canJumpOnDoubleClick)
        {
            //Item selektieren
            IWorkArea elementWindow = window;
            // This must happen before the switch, because the commands below take no element and
            // work on the current selection.
            elementWindow.Selection = new ElementSet { element };
            WorkArea.TransferSelection(elementWindow, false);
            ((InternalModelDockSite)Ino.Site).ForceSelection();

            //Fall unterscheiden
            switch (state)
            {
                case ToolWindowSelectionActionState.DoubleClick:
                case ToolWindowSelectionActionState.Enter:
                    // A successful open ends in break, so the method returns false; true comes
                    // only from the jump helpers.
                    if (!OpenElement(element, sender))
                    {
                        // The model-tree jump is only for hierarchy elements from the element list
                        // window; in other cases canJumpOnDoubleClick decides whether a diagram
                        // jump is tried.
                        if (sender.ToolWindowType.Equals("InoModelElementListWindow") && element is MEHierarchyAble)
                        {
                            return JumpModelTree();
                        }
                        else if (canJumpOnDoubleClick)
                        {
                            return JumpDiagramOccurances(element);
                        }
                    }
                    break;
                case ToolWindowSelectionActionState.CtrlDoubleClick:
                case ToolWindowSelectionActionState.CtrlEnter:
                    return JumpDiagramOccurances(element);
                case ToolWindowSelectionActionState.ShiftDoubleClick:
                case ToolWindowSelectionActionState.ShiftEnter:
                    return JumpDefault(element);
            }
            return false;
        }

        private bool OpenElement(ADClientAble element, IToolWorkArea sender)
        {
            bool openable = false;
            
            // Tree and element-list windows never open components; the detail view opens
            // everything; other windows ask ServerUtil.OpenAble.
            if (sender.ToolWindowType.Equals("InoModelTreeWindow") || sender.ToolWindowType.Equals("InoModelElementListWindow"))
            {
                // Komponenten nicht oeffnen
                openable = !(element is CLComponent) && ServerUtil.OpenAble((ELElement) element);
            }
            else if (sender.ToolWindowType.Equals("InoDetailViewWindow"))
            {
                openable = true;
            }
            else
            {
                openable = ServerUtil.OpenAble((ELElement) element);
            }
            if (openable)
            {
                // With the ImplicitOpenUnlocked option the element always opens read-only;
                // otherwise it opens normally when Open can execute and falls back to read-only.
                if (RenmeNia.Util.ConfigurationFile.GlobalOptions.ImplicitOpenUnlocked)
                {
                    InoCommands.OpenReadOnly.Execute(null, null);
                }
                else if (InoCommands.Open.CanExecute(null, null))
                {
                    InoCommands.Open.Execute(null, null);
                }
                else
                {
                    InoCommands.OpenReadOnly.Execute(null, null);
                }
                return true;
            }
            return false;
        }

        private bool JumpModelTree()
        {
            InoCommands.JumpModelTree.Execute(null, null);
            return true;
        }

        private bool JumpDiagramOccurances(ADClientAble element)
        { 
            // MM2Class and MMStereotype elements are refused with false and no command runs;
            // JumpDefault applies the same rule.
            if (!(element is MM2Class) && !(element is MMStereotype))
            {
                InoCommands.JumpDiagram.Execute(null, null);
                return true;
            }
            return false;
        }

        private bool JumpDefault(ADClientAble element)
        { 
            if (!(element is MM2Class) && !(element is MMStereotype))
            {
                InoCommands.JumpDefaultRef.Execute(null, null);
                return true;
            }
            return false;
        }
    }
}
