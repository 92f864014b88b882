using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Nls;
using RenmeNia.Windows;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
  public partial class DlgSelectElement
  {
    /// <summary>
    /// Defaults to true, so the dialog opens in multi-select (Apply/Close) mode unless a caller
    /// turns it off.
    /// </summary>
    public static readonly DependencyProperty AllowMultiSelectProperty =
      DependencyProperty.Register(
        "AllowMultiSelect",
        typeof(bool),
        typeof(DlgSelectElement),
        new PropertyMetadata(true));

    private PurposeBase _purpose;
    private bool _okAlwaysEnabled;
    private ARG_TreeArgNameAbleSelectDlgNode _srvArg;
    private SelectElementControlForced _initialSelection;
    private SelectElementControlForced _forceFocus;
    private List<SelectedElement> _appliedElements;

    /// <summary>
    /// Creates the dialog and initializes the components.
    /// </summary>
    /// <param name="caption">Title</param>
    /// <param name="srvArg">Dialog arguments</param>
    /// <param name="initialSelection">The dialog initially selects element.</param>
    /// <param name="showOnlyTree">Hides the breadcrumb and list and shows only the tree.</param>
    /// <param name="purpose"> The usage purpose of this dialog</param>
    /// <param name="forceFocus">Forces the initial Focus on <see cref="SelectElementControlForced"/></param>
    /// <param name="okAlwaysEnabled">forces the OK button to be enabled</param>
    public DlgSelectElement(
      string caption,
      ARG_TreeArgNameAbleSelectDlgNode srvArg,
      SelectElementControlForced initialSelection,
      bool showOnlyTree,
      PurposeBase purpose,
      SelectElementControlForced forceFocus,
      bool okAlwaysEnabled)
    {
      _okAlwaysEnabled = okAlwaysEnabled;
      _purpose = purpose;
      _srvArg = srvArg;
      _initialSelection = initialSelection;
      _forceFocus = forceFocus;
      InitializeComponent();
      if (purpose is PurposeNamespacePurpose p && p.Purpose == NamespacePurpose.AddToDiagram)
      {
        //HelpText: Select a namespace element to add it to the diagram
        RenmeNia.Util.Help.HelpStarter.CreateHelpStarter(this, "DLG_NAMESPACE_ADD_ELEMENT");
      }
      else
      {
        //HelpText: Select a namespace element.  
        RenmeNia.Util.Help.HelpStarter.CreateHelpStarter(this, "DLG_NAMESPACE_ONE");
      }

      // Tree-only mode needs leaves in the tree, since the list that normally shows them is
      // hidden.
      if (showOnlyTree)
      {
        uxSelect.AreLeafsInTreeVisible = true;
        uxSelect.IsBreadcrumbVisible = false;
        uxSelect.IsListVisible = false;
      }

      // Rel.-Type comes with multiple element types and handles new element creation per element type.
      if (srvArg.CreateImpl == K_NAMEABLE_CREATE.ino_nameable_create_yourself)
      {
        uxBtnNew.Visibility = Visibility.Collapsed;
      }

      // Binding keeps the inner control's multi-select flag in step with the dialog's property,
      // including changes made after construction.
      var binding = new Binding("AllowMultiSelect")
        { Source = this, Path = new PropertyPath(AllowMultiSelectProperty) };
      BindingOperations.SetBinding(uxSelect, SelectElementControl.AllowMultiSelectProperty, binding);

      IsVisibleChanged += WhenDialogVisibilityChanged;
      Title = caption;
    }

    /// <summary>
    /// The control is initialized each time the dialog becomes visible, not in the constructor.
    /// Hiding returns early so the selection state is kept.
    /// </summary>
    private void WhenDialogVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (!(bool)e.NewValue)
      {
        return;
      }

      uxSelect.Init(_srvArg, _initialSelection, _purpose, _forceFocus, false);
      CheckEnabled();
    }

    /// <summary>
    /// Gets or sets whether multiple selection is allowed.
    /// When multiple selection is enabled the windows stays open until it's closed explicitly.
    /// </summary>
    public virtual bool AllowMultiSelect
    {
      get => (bool)GetValue(AllowMultiSelectProperty);
      set => SetValue(AllowMultiSelectProperty, value);
    }

    /// <summary>
    /// Gets the selected element when multiselect is not enabled.
    /// Otherwise elements selected through Apply will be returned.
    /// </summary>
    public virtual ReadOnlyCollection<SelectedElement> SelectedElements => getSelectedElements();

    /// <summary>
    /// Gets the elements added by the selection control.
    /// </summary>
    public virtual HashSet<ELElement> AddedElements => getAddedElements();

    /// <summary>
    /// Gets the path of the <see cref="SelectedElement"/>.
    /// </summary>
    public virtual ReadOnlyCollection<ELElement> SelectedPath => getSelectedPath();

    private ReadOnlyCollection<SelectedElement> getSelectedElements()
    {
      if (!uxSelect.AllowMultiSelect)
      {
        return uxSelect.SelectedElements;
      }

      // Nothing was applied yet. Return an empty collection rather than null so callers can
      // iterate it directly.
      if (_appliedElements == null)
      {
        return new List<SelectedElement>().AsReadOnly();
      }

      // Apply can be pressed repeatedly with overlapping selections, so _appliedElements may hold
      // the same element more than once. Keep the first occurrence per element, in apply order.
      // For example, applying A,B then B,C gives A,B,C.
      var distinctResult = new List<SelectedElement>();
      var ids = new HashSet<ELElement>();
      foreach (var so in _appliedElements)
      {
        if (ids.Contains(so.Element))
        {
          continue;
        }
        distinctResult.Add(so);
        ids.Add(so.Element);
      }
      return distinctResult.AsReadOnly();
    }

    /// <summary>
    /// Unlike getSelectedElements this assumes _appliedElements is set. It is only reached after
    /// ApplyElements has created the list.
    /// </summary>
    private ReadOnlyCollection<SelectedElement> getAppliedElements()
    {
      var distinctResult = new List<SelectedElement>();
      var ids = new HashSet<ELElement>();
      foreach (var so in _appliedElements)
      {
        if (ids.Contains(so.Element))
        {
          continue;
        }
        distinctResult.Add(so);
        ids.Add(so.Element);
      }
      return distinctResult.AsReadOnly();
    }

    private void ApplyElements(ReadOnlyCollection<SelectedElement> additionalElements)
    {
      // An empty apply must not create the list or touch the counter text.
      if (!additionalElements.Any())
      {
        return;
      }

      if (_appliedElements == null)
      {
        _appliedElements = new List<SelectedElement>();
      }

      _appliedElements.AddRange(additionalElements);
      UpdateAppliedCount();
    }

    private void UpdateAppliedCount()
    {
      // The shown count is the distinct count, so reapplying an element leaves it unchanged.
      var elementCount = getAppliedElements().Count;
      if (elementCount < 1)
      {
        uxTextApply.Text = "";
        return;
      }

      if (elementCount == 1)
      {
        uxTextApply.Text = NlsDlg.NmspAddedOne;
      }
      else
      {
        uxTextApply.Text = string.Format(NlsDlg.NmspAddedMultiple, elementCount);
      }
    }

    private ReadOnlyCollection<ELElement> getSelectedPath()
    {
      return uxSelect.SelectedPath;
    }

    /// <summary>
    /// Checks whether the enabled states of the buttons are correct. Call it after programmatically changing the selection 
    /// because <see cref="SelectElementControl.SelectedElementsChanged"/> doesn't trigger that.
    /// </summary>
    private void CheckEnabled()
    {
      // OK is enabled by a selection. With no selection it is enabled only when forced,
      // and never for the requirement-create or template-create purposes.
      uxBtnOk.IsEnabled = uxSelect.SelectedElements.Count > 0 ||
        (_okAlwaysEnabled && !(_purpose is PurposeRequirementForCreate || _purpose is PurposeCreateTemplate));
      uxBtnNext.Visibility = ShowNextButton;
      uxBtnApply.IsEnabled = uxSelect.SelectedElements.Count > 0;
      // Multi-select shows Apply/Close and hides OK/Cancel, so the buttons must be re-checked
      // whenever AllowMultiSelect or the selection changes.
      if (uxSelect.AllowMultiSelect)
      {
        uxBtnApply.Visibility = Visibility.Visible;
        uxBtnClose.Visibility = Visibility.Visible;
        uxBtnOk.Visibility = Visibility.Collapsed;
        uxBtnCancel.Visibility = Visibility.Collapsed;
      }
      else
      {
        uxBtnApply.Visibility = Visibility.Collapsed;
        uxBtnClose.Visibility = Visibility.Collapsed;
        uxBtnOk.Visibility = Visibility.Visible;
        uxBtnCancel.Visibility = Visibility.Visible;
      }
    }

    /// <summary>
    /// Apply the currently selected elements.
    /// </summary>
    private void uxApply_Click(object sender, RoutedEventArgs e)
    {
      // Record the selection before calling Apply on the control, which may change its current
      // selection.
      ApplyElements(uxSelect.SelectedElements);
      uxSelect.Apply();
    }

    /// <summary>
    /// Triggered when the OK button is clicked.
    /// Select the targeted element and close the dialog.
    /// </summary>
    private void uxOK_Click(object sender, RoutedEventArgs e)
    {
      CloseWithOk();
    }

    private void CloseWithOk()
    {
      DialogResult = true;
    }

    /// <summary>
    /// Triggered when the Cancel button is clicked.
    /// Close the dialog without selecting something.
    /// </summary>
    private void uxCancel_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
    }
    /// <summary>
    /// Triggered when the Close button is clicked.
    /// Close the dialog with the <see cref="SelectedElements"/>.
    /// </summary>
    private void uxClose_Click(object sender, RoutedEventArgs e)
    {
      CloseWithOk();
    }

    /// <summary>
    /// The dialog closes only when the control reports that a new element was created.
    /// </summary>
    private void InoButton_Click(Object sender, RoutedEventArgs e)
    {
      if (uxSelect.BtnNew_Click())
      {
        CloseWithOk();
      }
    }

    private void uxSelect_SelectionChanged(object sender, EventArgs e)
    {
      CheckEnabled();
    }

    /// <summary>
    /// A close request from the control, such as a double-click, is treated as Apply in
    /// multi-select mode and keeps the dialog open. Otherwise it is treated as OK. In both cases it
    /// only acts when that button is enabled.
    /// </summary>
    private void uxSelect_CloseDialog(object sender, EventArgs e)
    {
      if (AllowMultiSelect)
      {
        if (uxBtnApply.IsEnabled)
        {
          uxApply_Click(sender, new RoutedEventArgs());
        }
      }
      else if (uxBtnOk.IsEnabled)
      {
        CloseWithOk();
      }
    }

    private HashSet<ELElement> getAddedElements()
    {
      return uxSelect.AddedElements;
    }

    #region Focus handling

    private void GlassWindow_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
    }

    /// <summary>
    /// The base close runs first, then the control is detached from its bindings and configuration.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
      uxSelect.Unbind();
      if (uxSelect != null)
      {
        uxSelect.UnbindFromConfiguration();
      }
    }

    public Visibility ShowNextButton
    {
      get
      {
        // Next is only offered for exactly one selected element that has a template.
        return uxSelect.SelectedElements.Count == 1 && uxSelect.SelectedElements[0].HasTemplate
          ? Visibility.Visible
          : Visibility.Collapsed;
      }
    }

    /// <summary>
    /// The dialog closes with OK only when the template wizard reports success.
    /// </summary>
    private void uxNext_Click(object sender, RoutedEventArgs e)
    {
      if (uxSelect.CallTemplateWizard())
      {
        CloseWithOk();
      }
    }

    #endregion

    private void DlgSelectElement_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      // ReSharper disable once AssignNullToNotNullAttribute
      if (e.Key == Key.Tab)
      {
        if ((Keyboard.Modifiers & ModifierKeys.Shift) == 0)
        {
          // Tab from a grid cell jumps straight to the filter box instead of moving cell by cell.
          if (e.OriginalSource is DataGridCell)
          {
            e.Handled = true;
            FocusHelper.Set(uxSelect.uxFilterList);
            return;
          }

          // Tab out of the filter's editable text goes to the first visible, enabled button in the
          // order New, OK, Apply, Close, Cancel. If none qualifies, the event stays unhandled and
          // default navigation applies.
          if (e.OriginalSource.Equals(uxSelect.uxFilterList.Template.FindName("PART_EditableTextBox", uxSelect.uxFilterList)))
          {
            e.Handled = true;
            if (uxBtnNew.Visibility == Visibility.Visible)
            {
              FocusHelper.Set(uxBtnNew);
            }
            else if (uxBtnOk.IsEnabled && uxBtnOk.Visibility.Equals(Visibility.Visible))
            {
              FocusHelper.Set(uxBtnOk);
            }
            else if (uxBtnApply.IsEnabled && uxBtnApply.Visibility.Equals(Visibility.Visible))
            {
              FocusHelper.Set(uxBtnApply);
            }
            else if (uxBtnClose.IsEnabled && uxBtnClose.Visibility.Equals(Visibility.Visible))
            {
              FocusHelper.Set(uxBtnClose);
            }
            else if (uxBtnCancel.IsEnabled && uxBtnCancel.Visibility.Equals(Visibility.Visible))
            {
              FocusHelper.Set(uxBtnCancel);
            }
          }
        }
        // Only plain Shift+Tab is handled here. Other modifier combinations fall through to
        // default navigation.
        if (Keyboard.Modifiers == ModifierKeys.Shift)
        {
          if (e.OriginalSource is DataGridCell)
          {
            e.Handled = true;
            // ActualWidth > 0 is checked along with visibility because a visible but
            // collapsed-width tree cannot take focus.
            if (uxSelect.uxTree.Visibility == Visibility.Visible && uxSelect.uxTree.ActualWidth > 0)
            {
              uxSelect.uxTree.Focus(uxSelect.uxTree.SelectedItem);
            }
            else if (uxSelect.uxBtnSearch.ActualWidth > 0)
            {
              FocusHelper.Set(uxSelect.uxBtnSearch);
            }
            else
            {
              FocusHelper.Set(uxBtnCancel);
            }
          }
          else if (e.OriginalSource.Equals(uxSelect.uxFilterList))
          {
            e.Handled = true;
            if (uxSelect.uxElems.IsVisible)
            {
              FocusHelper.Set(uxSelect.uxElems);
            }
            else if (uxSelect.uxTree.Visibility == Visibility.Visible && uxSelect.uxTree.ActualWidth > 0)
            {
              uxSelect.uxTree.Focus(uxSelect.uxTree.SelectedItem);
            }
          }
          else if (!uxSelect.IsBreadcrumbVisible && e.OriginalSource is TextBox)
          {
            e.Handled = true;
            FocusHelper.Set(uxBtnCancel);
          }
        }
      }
    }

    /// <summary>
    /// Closing fires for every close, including the window frame button, where DialogResult is
    /// still null. In multi-select mode such a close still counts as success, so the applied
    /// elements reach the caller. In single mode it stays null, which ShowDialog reports as false.
    /// </summary>
    private void DlgSelectElement_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Leave alone when a button already set the result. Setting DialogResult again here would
      // close the window a second time.
      if (DialogResult != null)
      {
        return;
      }
      if (uxSelect.AllowMultiSelect)
      {
        DialogResult = true;
      }
    }
  }
}
