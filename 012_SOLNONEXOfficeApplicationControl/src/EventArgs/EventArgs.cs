using System;
using System.Collections.Generic;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Classes;

namespace SOLNONEX.Office.ApplicationController.EventArgs
{
    /// <summary>
    /// Base for model based eventargs
    /// </summary>
    public class ModelBaseEventArgs : System.EventArgs
    {
        /// <summary>
        /// Property to hold the model
        /// </summary>
        public IModel Model { get; private set; }

        /// <summary>Extra info - for anything you can think of</summary>
        public object Tag { get; private set; }

        /// <summary>
        /// Constructor sets the model
        /// </summary>
        /// <param name="model">[IModel] Target model to set</param>
        public ModelBaseEventArgs(IModel model)
        {
            // Tag stays null with this constructor.
            Model = model;
        }

        /// <summary>
        /// Constructor sets the model and an extra tag
        /// </summary>
        /// <param name="model">[IModel] Target model to set</param>
        /// <param name="tag">[object] extra info to relay to the listener</param>
        public ModelBaseEventArgs(IModel model, object tag)
        {
            // Both values are set only here; there are no public setters, so listeners cannot
            // change them.
            Model = model;
            Tag = tag;
        }
    }

    /// <summary>
    /// Eventarg for when model has been filtered given a list of uuids and a stereotype
    /// </summary>
    public class ModelFilteredByStereotypeEventArgs : ModelBaseEventArgs
    {
        /// <summary>
        /// Holds list of uuids
        /// </summary>
        public List<string> UUIDs { get; private set; }

        /// <summary>
        /// Constructor sets the list of uuids and passes the model instance to the base classs
        /// </summary>
        /// <param name="uuidList">[List(String)] List of uuids to simplify the required parameters</param>
        /// <param name="model">[IModel] Target Model</param>
        public ModelFilteredByStereotypeEventArgs(List<string> uuidList, IModel model)
                :
            base(model)
        {
            // The list is stored by reference, so changes made by the sender after raising the
            // event show through to listeners.
            UUIDs = uuidList;
        }
    }

    /// <summary>
    /// for the model logged in event
    /// </summary>
    public class ModelLoggedInEventArgs : ModelBaseEventArgs
    {
        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="model">[IModel] the model that is logged in</param>
        public ModelLoggedInEventArgs(IModel model) : base(model)
        { }

        /// <summary>
        /// robust constructor
        /// </summary>
        /// <param name="model">[IModel] the model that is logged in</param>
        /// <param name="tag">[object] extra info to relay to the listener</param>
        public ModelLoggedInEventArgs(IModel model, object tag) : base(model, tag)
        { }
    }

    /// <summary>
    /// for the model logged out event
    /// </summary>
    public class ModelLoggedOutEventArgs : ModelBaseEventArgs
    {
        /// <summary>
        /// This type has no tag overload, so Tag is always null.
        /// </summary>
        public ModelLoggedOutEventArgs(IModel model) : base(model)
        { }
    }

    /// <summary>
    /// Eventarg for when stereotype list gets loaded from model instance
    /// </summary>
    public class ModelStereotypeListLoadedEventArgs : ModelBaseEventArgs
    {
        /// <summary>
        /// Property to hold all stereotypes
        /// </summary>
        public List<IStereotype> AllStereotypes { get; private set; }

        /// <summary>
        /// Constructor sets list of all stereotypes and passed the model to the base class
        /// </summary>
        /// <param name="all">[List(IStereotype)] list of all stereotypes</param>
        /// <param name="model">[IModel] target model instance</param>
        public ModelStereotypeListLoadedEventArgs(List<IStereotype> all, IModel model)
                :
            base(model)
        {
            // Stored by reference with no null check, so listeners must handle a null list.
            AllStereotypes = all;
        }

        /// <summary>
        /// base constructor call with model parameter, but also with an extra tag variable to allow for more 
        /// fidelty in application active alerting pattern
        /// </summary>
        /// <param name="all">[List(IStereotype)] list of all stereotypes</param>
        /// <param name="model">[IModel] target model instance</param>
        /// <param name="tag">[object] extra info to relay to the listener</param>
        public ModelStereotypeListLoadedEventArgs(List<IStereotype> all, IModel model, object tag)
            :
            base(model, tag)
        {
            // Same as the two-argument constructor, plus the tag passed to the base.
            AllStereotypes = all;
        }
    }

    /// <summary>
    /// Eventarg for when the table element has been loaded by the model
    /// </summary>
    public class ModelTableElementListLoadedEventArgs : ModelBaseEventArgs
    {
        /// <summary>
        /// Property to hold all the new TableElements
        /// </summary>
        public TableElementNodeList AllTableElements { get; private set; }

        /// <summary>
        /// Instanciate the new eventarg based on model and all the new table elements
        /// </summary>
        /// <param name="allElements">[TableElementNodeList] all table elements as base element nodes to preserve abstraction</param>
        /// <param name="model">[IModel] refrence to modela</param>
        public ModelTableElementListLoadedEventArgs(TableElementNodeList allElements, IModel model)
                :
            base(model)
        {
            // Stored as given with no null check.
            AllTableElements = allElements;
        }

        /// <summary>
        /// Instanciate the new eventarg based on model, all the new table elements and an extra tag
        /// </summary>
        /// <param name="allElements">[TableElementNodeList] all table elements as base element nodes to preserve abstraction</param>
        /// <param name="model">[IModel] refrence to modela</param>
        /// <param name="tag">[object] extra info to relay to the listener</param>
        public ModelTableElementListLoadedEventArgs(TableElementNodeList allElements, IModel model, object tag)
                :
            base(model, tag)
        {
            // Same as the two-argument constructor, plus the tag passed to the base.
            AllTableElements = allElements;
        }
    }
}
