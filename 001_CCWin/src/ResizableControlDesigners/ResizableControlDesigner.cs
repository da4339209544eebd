#pragma warning disable
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ResizableControlDesigners
{
    internal partial class ResizableControlDesigner : ControlDesigner
    {
        /// <summary>
        /// The constructor runs the shared startup helper first, then the designer initialization,
        /// and then turns on automatic resize handles so the designer shows grab handles that match
        /// the rules returned by SelectionRules.
        /// </summary>
        public ResizableControlDesigner()
        {
            RunStartupAction();
            InitializeDesigner(this);
            SetAutoResizeHandles(this, true);
        }

        /// <summary>
        /// The base rules are widened to AllSizeable. They are then narrowed only when the
        /// component exposes the restricting property (key 7380) and that property is true. For
        /// example, if it is true and the orientation is Horizontal, the top and bottom handles are
        /// removed, so the control can only be stretched left or right.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules selectionRules = base.SelectionRules;
                object component = GetComponent(this);
                selectionRules |= SelectionRules.AllSizeable;
                // The property names come from the resource lookup by integer key. A name the
                // component lacks makes the collection indexer return null, which is why both
                // lookups are null-checked.
                PropertyDescriptor restrictProperty = (PropertyDescriptor)FindPropertyByName(GetComponentProperties(component), GetLookupKey(7380));
                if (restrictProperty != null)
                {
                    // The unboxing cast requires the property to hold a bool. Any other type
                    // throws InvalidCastException while the designer is drawing the selection.
                    bool restrict = (bool)GetPropertyValue(restrictProperty, component);
                    PropertyDescriptor orientationProperty = (PropertyDescriptor)FindPropertyByName(GetComponentProperties(component), GetLookupKey(15346));
                    Orientation orientation;
                    // A component without the orientation property is treated as Horizontal, so
                    // restricting it removes vertical sizing.
                    if (orientationProperty != null)
                        orientation = (Orientation)GetPropertyValue(orientationProperty, component);
                    else
                        orientation = Orientation.Horizontal;
                    if (restrict)
                    {
                        // Any orientation value other than the two handled cases falls through and
                        // keeps the full sizeable rules.
                        switch (orientation)
                        {
                            case Orientation.Horizontal:
                                return selectionRules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
                            case Orientation.Vertical:
                                return selectionRules & ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
                        }
                    }
                }
                return selectionRules;
            }
        }

        /// <summary>
        /// Seven properties, named by resource keys, are taken out of the property grid. Removing a
        /// key the dictionary lacks leaves it unchanged.
        /// </summary>
        protected override void PostFilterProperties(IDictionary properties)
        {
            RemoveFromDictionary(properties, GetLookupKey(6980));
            RemoveFromDictionary(properties, GetLookupKey(7014));
            RemoveFromDictionary(properties, GetLookupKey(15372));
            RemoveFromDictionary(properties, GetLookupKey(15384));
            RemoveFromDictionary(properties, GetLookupKey(7140));
            RemoveFromDictionary(properties, GetLookupKey(15406));
            RemoveFromDictionary(properties, GetLookupKey(15424));
        }

        /// <summary>
        /// Twelve events are removed before the base filter runs, so the base implementation only
        /// sees the reduced set.
        /// </summary>
        protected override void PostFilterEvents(IDictionary events)
        {
            RemoveFromDictionary(events, GetLookupKey(15436));
            RemoveFromDictionary(events, GetLookupKey(15472));
            RemoveFromDictionary(events, GetLookupKey(15520));
            RemoveFromDictionary(events, GetLookupKey(15534));
            RemoveFromDictionary(events, GetLookupKey(15558));
            RemoveFromDictionary(events, GetLookupKey(15584));
            RemoveFromDictionary(events, GetLookupKey(15620));
            RemoveFromDictionary(events, GetLookupKey(15646));
            RemoveFromDictionary(events, GetLookupKey(15682));
            RemoveFromDictionary(events, GetLookupKey(15714));
            RemoveFromDictionary(events, GetLookupKey(15746));
            RemoveFromDictionary(events, GetLookupKey(15760));
            base.PostFilterEvents(events);
        }

        internal static void RunStartupAction() { Bootstrap.StartupHelper.InitializeDesigner(); }

        /// <summary>
        /// These helpers take and return object and cast internally. Passing the wrong type throws
        /// InvalidCastException at the cast rather than at the caller.
        /// </summary>
        internal static object GetComponent(object designer) { return ((ComponentDesigner)designer).Component; }

        internal static object GetComponentProperties(object component) { return TypeDescriptor.GetProperties(component); }

        internal static object GetLookupKey(int key) { return Localization.ResourceLookup.GetString(key); }

        internal static object FindPropertyByName(object properties, object name) { return ((PropertyDescriptorCollection)properties)[(string)name]; }

        internal static object GetPropertyValue(object property, object component) { return ((PropertyDescriptor)property).GetValue(component); }

        internal static void RemoveFromDictionary(object dictionary, object key) { ((IDictionary)dictionary).Remove(key); }

        internal static void SetAutoResizeHandles(object designer, bool value) { ((ControlDesigner)designer).AutoResizeHandles = value; }

        /// <summary>
        /// The static constructor runs once per type, before the first instance is created or any
        /// static member is used.
        /// </summary>
        static ResizableControlDesigner() { InitializeStaticState(); }
        internal static void InitializeStaticState() { StartupHelper.StartupHelper.InitializeDesigner(); }
    }
}
