using System;

namespace RenmeNia.Util.MVVM.Dialog.Service.Complex.WindowViewModelMapping
{
    /// <summary>
    /// Lets a dialog service choose which window to create for a given view model type.
    /// </summary>
    public interface IWindowViewModelMappings
    {
        /// <summary>
        /// This method is used to get type of Window from viewModel
        /// </summary>
        /// <param name="viewModelType">Type of viewModel</param>
        /// <returns>Window type registered in mapping</returns>
        Type GetWindowTypeFromViewModelType(Type viewModelType);
    }
}
