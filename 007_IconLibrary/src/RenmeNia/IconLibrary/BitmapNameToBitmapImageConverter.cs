/*
 * WPF value converter that turns a bitmap name into an image from the shared IconLoader, looked up
 * among embedded bitmaps only, or null when no name is given.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RenmeNia.IconLibrary
{
    public class BitmapNameToBitmapImageConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string name;
            // A string converter parameter takes precedence over the bound value, so a binding can
            // show a fixed bitmap whatever its source holds.
            if (parameter is string)
            {
                name = parameter as string;
            }
            else
            {
                name = value as string;
            }
            if (name == null)
            {
                return null;
            }
            return IconLoader.Instance.GetBitmap(name);
        }

        /// <summary>
        /// One-way only: conversion back always yields null.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
