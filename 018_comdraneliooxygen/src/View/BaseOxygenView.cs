/*
 * Shows and hides a waiting overlay over part of a view and links each view to its view model.
 * ShowAdorner disables the view and adds an overlay to the adorner layer of the element a derived
 * view returns from GetAdornerContainer. HideAdorner removes it and re-enables the view, so the
 * calls are used in pairs. The generic subclass sets the view model as DataContext and also stores
 * it untyped.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using com.dranelio.oxygen.viewmodel;

namespace com.dranelio.oxygen.view
{
    public abstract class BaseOxygenView : UserControl
    {
        /// <summary>
        /// Untyped copy of the view model, filled by the generic ViewModel setter and otherwise
        /// left null.
        /// </summary>
        public BaseOxygenViewModel _weakTypedVM = null;

        public abstract UIElement GetAdornerContainer();

        public void ShowSavingAdorner()
        {
            ShowAdorner("Saving...");
        }

        public void ShowLoadingAdorner()
        {
            ShowAdorner("Loading...");
        }

        public void ShowAdorner(string text)
        {
            UIElement container = GetAdornerContainer();

            System.Windows.Documents.AdornerLayer layer = container != null ? System.Windows.Documents.AdornerLayer.GetAdornerLayer(container) : null;

            if(layer != null)
            {
                // Input is blocked only when a layer exists; with no container or no layer,
                // nothing changes.
                IsEnabled = false;

                layer.Add(new com.dranelio.toolkit.wpf.adorner.WaitingAdorner(container, text));
            }
        }

        public void HideAdorner()
        {
            UIElement container = GetAdornerContainer();

            if (container != null)
            {
                try
                {
                    System.Windows.Documents.AdornerLayer current = System.Windows.Documents.AdornerLayer.GetAdornerLayer(container);

                    if (current != null)
                    {
                        System.Windows.Documents.AdornerLayer layer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(container);

                        if (layer != null)
                        {
                            System.Windows.Documents.Adorner[] adorners = layer.GetAdorners(container);
                            if (adorners != null && adorners.Count() > 0)
                            {
                                // Removes only the first adorner found on the container, whatever
                                // its type.
                                current.Remove(layer.GetAdorners(container)[0]);
                            }
                        }
                    }
                }
                catch { }

                // Still runs when removal throws, because the empty catch swallows the exception,
                // but not when the container is null.
                IsEnabled = true;
            }
        }
    }

    public abstract class BaseOxygenView<T> : BaseOxygenView where T : BaseOxygenViewModel, new()
    {
        public T ViewModel
        {
            // Yields null if DataContext is later replaced by an object that is not a T.
            get { return DataContext as T; }
            private set
            {
                DataContext = value;
                // needed for the base type
                _weakTypedVM = value;
            }
        }

        public BaseOxygenView()
        {
            ViewModel = new T();
        }
        public BaseOxygenView(T VM)
        {
            ViewModel = VM;
        }
    }
}
