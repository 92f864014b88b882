/*
 * A data grid whose rows are UserConfGridElement items with a check state, plus a header "All"
 * checkbox found in the visual tree. The public handlers change the checked state of all rows or
 * of the selected rows, skipping rows that CanModifyCheckedState rejects unless told otherwise,
 * and then recompute the header box. A shared _ignoreCheckChange flag marks changes made by the
 * grid itself, so handlers called during them return early. Sorting saves every row's state first
 * and restores it, together with the header, once the dispatcher is idle.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using RenmeNia.Util;
using RenmeNia.Windows.Controls.ExtDataGrid;

namespace RenmeNia.ApplicationFramework.UserManagement.Classes
{
  /// <summary>
  /// Extension for ListView with several handlings for user/group selection.
  /// </summary>
  public class UserConfGrid : ExtDataGrid
  {
    /// <summary>
    /// Raised while the grid itself writes check states; the On* handlers return at once while it
    /// is set, which stops the header box change from cascading into a bulk check or uncheck.
    /// </summary>
    private bool _ignoreCheckChange;

    #region UxAll

    /// <summary>
    /// Searched in the visual tree on every access rather than cached.
    /// </summary>
    private CheckBox UxAll => ElementNavigator.TryFindVisualChild<CheckBox>(this);

    private bool AllCheckedState
    {
      get
      {
        // An indeterminate (null) header state is treated as unchecked.
        if (UxAll.IsChecked != null)
          return (bool)UxAll.IsChecked;
        return false;
      }
    }
    #endregion

    #region CTOR

    public UserConfGrid()
    {
      Sorting += WhenSorting;
    }

    #endregion

    #region SetDisabled

    /// <summary>
    /// Only disables rows; rows that could be modified again are not re-enabled here.
    /// </summary>
    public void SetDisabled()
    {
      foreach (UserConfGridElement _item in Items)
      {
        if (!CanModifyCheckedState(_item))
          _item.Enabled = false;
      }
    }

    #endregion

    #region WhenSorting

    /// <summary>
    /// Store checkbox state of all elements before sorting happens.
    /// </summary>
    void WhenSorting(object sender, DataGridSortingEventArgs e)
    {
      // The header state and each row's state are captured before the grid re-sorts.
      bool _State = AllCheckedState;
      foreach (UserConfGridElement _item in Items)
      {
        _item.LastCheckedState = _item.Checked;
      }

      // The restore is queued at ApplicationIdle so that it runs after the sort has been applied;
      // the flag keeps the header assignment from triggering a bulk check or uncheck.
      Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new SendOrPostCallback(
        delegate
        {
          _ignoreCheckChange = true;
          foreach (UserConfGridElement _item in Items)
          {
            _item.Checked = _item.LastCheckedState;
          }
          UxAll.IsChecked = _State;
          _ignoreCheckChange = false;
        }), null);
    }
    #endregion

    #region UxAll_OnChecked

    /// <summary>
    /// This methode main used for ElementHostPage.
    /// </summary>
    public void UxAll_OnChecked(bool checkCanModify = true)
    {
      if (_ignoreCheckChange)
        return;

      _ignoreCheckChange = true;
      foreach (UserConfGridElement _item in Items)
      {
        // Passing false for checkCanModify checks every row, including locked ones.
        if (!checkCanModify || CanModifyCheckedState(_item))
          _item.Checked = true;
      }
      _ignoreCheckChange = false;
    }
    #endregion

    #region UxAll_OnUnchecked

    /// <summary>
    /// This methode main used for ElementHostPage.
    /// </summary>
    public void UxAll_OnUnchecked(bool checkCanModify = true)
    {
      if (_ignoreCheckChange)
        return;

      _ignoreCheckChange = true;
      foreach (UserConfGridElement _item in Items)
      {
        if (!checkCanModify || CanModifyCheckedState(_item))
          _item.Checked = false;
      }
      _ignoreCheckChange = false;
    }
    #endregion
    #region UxEl_OnChecked

    /// <summary>
    /// This methode main used for ElementHostPage.
    /// </summary>
    public void UxEl_OnChecked(bool checkCanModify = true)
    {
      if (_ignoreCheckChange)
        return;

      // Only selected rows change, after which the header box is recalculated from all rows.
      foreach (UserConfGridElement _item in SelectedItems)
      {
        if (!checkCanModify || CanModifyCheckedState(_item))
          _item.Checked = true;
      }

      RefreshAllCheckedState(checkCanModify);
    }

    #endregion

    #region UxEl_OnUnchecked

    public void UxEl_OnUnchecked(bool checkCanModify = true)
    {
      if (_ignoreCheckChange)
        return;

      foreach (UserConfGridElement _item in SelectedItems)
      {
        if (!checkCanModify || CanModifyCheckedState(_item))
          _item.Checked = false;
      }

      RefreshAllCheckedState(checkCanModify);
    }

    #endregion

    #region CanModifyCheckedState [private, public]

    public bool CanModifyCheckedState(UserConfGridElement el)
    {
      // User and group elements are locked when IsAuto is set; any other element is locked when
      // its status is Inherited.
      return el is UserConfUserGroupElement ? !((UserConfUserGroupElement) el).IsAuto : el.Status != UserConfGridElement.StatusType.Inherited;
    }
    #endregion

    #region RefreshAllCheckedState
    /// <summary>
    /// Only refreshes the CheckState-Flag of the CheckBox "All".
    /// </summary>
    public void RefreshAllCheckedState(bool checkCanModify = true)
    {
      // With no rows, the header box keeps its current state.
      if (Items.Count == 0)
        return;

      // The header is checked only if every row that counts is checked; locked rows are skipped.
      // For example, a checked row plus an unchecked locked row gives checked, and with no
      // modifiable rows it stays true.
      bool _checked = true;
      foreach (UserConfGridElement _item in Items)
      {
        if(!checkCanModify || CanModifyCheckedState(_item))
          _checked &= _item.Checked;
      }

      // Writes the header only when it differs, and under the flag, so the header handlers do not
      // apply the value to every row.
      if (_checked != AllCheckedState)
      {
        _ignoreCheckChange = true;
        UxAll.IsChecked = _checked;
        _ignoreCheckChange = false;
      }
    }
    #endregion

    #region UxList_OnKeyDown

    /// <summary>
    /// This methode gets called when a user presses the space key.
    /// </summary>
    public void UxList_OnKeyDown(Key key, bool checkCanModify = true)
    {
      if (key == Key.Space)
      {
        UserConfGridElement _selectedItem = SelectedItem as UserConfGridElement;
        // The toggle follows the focused selected item: if it is checked, all selected rows become
        // unchecked, otherwise all become checked. With no selected item, every selected row is
        // set to checked.
        bool _checked = _selectedItem != null && _selectedItem.Checked;

        foreach (UserConfGridElement _item in SelectedItems)
        {
          if (!checkCanModify || CanModifyCheckedState(_item))
            _item.Checked = !_checked;
        }

        RefreshAllCheckedState(checkCanModify);
      }
    }
    #endregion
  }

}
