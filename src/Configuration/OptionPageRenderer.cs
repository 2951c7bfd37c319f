/*
 * Builds one Windows Forms page per options object and later writes the edited values back into
 * it. RenderOptions reflects over the object's properties. For each property carrying an
 * EditorAttribute it places a label or enabling checkbox, an editor control and an optional
 * description in a four-column table, two properties side by side or one across when ColSpan is
 * set. Built pages are cached in Pages by options instance, so a second call returns the same
 * control. ApplyChanges walks every cached page, copies each editor's value into its property and
 * reports whether any restart-marked property changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AldaVio.Startup.Resources;
using AldaVio.Core.Network;
using AldaVio.Workspace.Forms;

using Control = System.Windows.Forms.Control;
using CheckBox = System.Windows.Forms.CheckBox;
using System.Drawing;

namespace AldaVio.Configuration
{
    public sealed class OptionPageRenderer : ComponentModel.IOptionPageRenderer
    {
        public OptionPageRenderer()
        {
            Pages = new Dictionary<ComponentModel.Options, Control>();
            SpecialProperties = new List<PropertyInfo>();
        }

        /// <summary>
        /// Returns the cached page without building one; returns null if RenderOptions has not yet
        /// run for this instance.
        /// </summary>
        public Control QueryOptions(ComponentModel.Options optionClass)
        {
            if (!Pages.ContainsKey(optionClass)) return null;
            return Pages[optionClass];
        }

        /// <summary>
        /// Properties named in filter are left out. The filter matters only on the first call for
        /// an instance, since later calls return the cached page unchanged.
        /// </summary>
        public Control RenderOptions(ComponentModel.Options optionClass, params string[] filter)
        {
            if (Pages.ContainsKey(optionClass))
                return Pages[optionClass];

            TableLayoutPanel tlayout = new TableLayoutPanel();
            // Columns 0 and 2 hold the left and right properties at equal width, and column 1 is a
            // 10-pixel gap. Column 3 sizes to its content, and this code places nothing in it.
            tlayout.ColumnCount = 4;
            tlayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10));
            tlayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlayout.Dock = DockStyle.Fill;

            // count alternates properties between left and right. tabCount orders focus through
            // labels and editors. rowStart is the first row of the current left/right band.
            int count = 0; int tabCount = 0; int rowStart = 0;

            // With the header, row 0 holds the group title across columns 0 to 2, so the first
            // property band starts at row 1; without it, at row 0.
            if (!SkipHeader)
            {
                tlayout.RowCount = 1;
                var attribute = (ComponentModel.OptionsAttribute)Attribute.GetCustomAttribute(optionClass.GetType(), typeof(ComponentModel.OptionsAttribute));
                Workspace.Forms.GroupSeparator category = new AldaVio.Workspace.Forms.GroupSeparator();
                category.Text = StringTable.GetString(attribute.LongName);
                category.Margin = new Padding(0);
                category.Dock = DockStyle.Fill;
                tlayout.Controls.Add(category, 0, 0);
                tlayout.SetColumnSpan(category, 3);
                tlayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 15));
            }

            // nameMap finds editors by property name for dependency wiring. dependentControls
            // holds the editors whose enabled state follows another property's value.
            Dictionary<string, ComponentModel.IEditor> nameMap = new Dictionary<string, ComponentModel.IEditor>();
            Dictionary<ComponentModel.EditorAttribute, Control> dependentControls = new Dictionary<ComponentModel.EditorAttribute, Control>();

            foreach (PropertyInfo pi in optionClass.GetType().GetProperties())
            {
                if (filter.FirstOrDefault(s => s == pi.Name) != null) continue;

                ComponentModel.EditorAttribute attr = Attribute.GetCustomAttribute(pi, typeof(ComponentModel.EditorAttribute)) as ComponentModel.EditorAttribute;
                if (attr == null) continue;
            
                // Even counts and full-width properties go left. Example: A, B and C without
                // ColSpan get counts 0, 1 and 2, so A is left, B is right and C starts a new band
                // on the left.
                var leftSide = count++ % 2 == 0 || attr.ColSpan;
                // Three rows hold label, editor and description, and SkipLabel and an empty
                // Description each remove one. A labelled property with no description therefore
                // takes 2 rows.
                int rowSpan = 3 - (attr.SkipLabel ? 1 : 0) - (String.IsNullOrEmpty(attr.Description) ? 1 : 0);
                // A left-side property starts new rows; a right-side one shares them, from the
                // same first row, and adds rows when it needs more.
                if (leftSide)
                    tlayout.RowCount = (rowStart = tlayout.RowCount) + rowSpan;
                else
                    tlayout.RowCount = Math.Max(tlayout.RowCount, rowStart + rowSpan);

                CheckBox cb = null;

                // With AllowDefault the label is a checkbox that switches this property on or off
                // in the options' enabled list; otherwise it is a plain label.
                if (!attr.SkipLabel && AllowDefault)
                {
                    cb = new CheckBox();
                    cb.AutoSize = true;
                    cb.Text = StringTable.GetString(attr.DisplayName) + ":";
                    cb.TabIndex = tabCount++;
                    cb.Margin = new Padding(3, 12, 3, 0);
                    tlayout.Controls.Add(cb, leftSide ? 0 : 2, rowStart);
                }
                else if (!attr.SkipLabel)
                {
                    Label label = new Label();
                    label.AutoSize = true;
                    label.Text = StringTable.GetString(attr.DisplayName) + ":";
                    label.TabIndex = tabCount++;
                    label.Margin = new Padding(0, 12, 3, 0);
                    tlayout.Controls.Add(label, leftSide ? 0 : 2, rowStart);
                }

                // The editor is filled from the property's current value, so the page opens
                // showing what the options object holds.
                object originalValue = pi.GetValue(optionClass, null);
                ComponentModel.IEditor editorInstance = CreateEditor(attr, pi);

                editorInstance.RelatedProperty = pi;
                editorInstance.SetStandardValues(originalValue);
                editorInstance.Value = originalValue;

                Control control = (Control)editorInstance;

                nameMap.Add(editorInstance.RelatedProperty.Name, editorInstance);
                // Only properties giving both a DependentOn name and a validation type are enabled
                // by another property.
                if(!String.IsNullOrEmpty(attr.DependentOn) && attr.ValidationFunction != null)
                    dependentControls.Add(attr, control);

                // Collected so ApplyChanges can report that a restart is needed when one of these
                // editors is dirty.
                if (attr.RequiresRestart)
                    SpecialProperties.Add(pi);

                // The editor starts enabled only if its property name is in the enabled list.
                // Toggling the checkbox keeps the editor's state and that list in step.
                if (cb != null)
                {
                    control.Enabled = optionClass.IsEnabled(pi.Name);
                    cb.Checked = control.Enabled;
                    cb.CheckedChanged += (o, ev) =>
                    {
                        control.Enabled = cb.Checked;
                        ComponentModel.IEditor editor = (ComponentModel.IEditor)control;
                        if (cb.Checked) optionClass.AddEnabledValue(editor.RelatedProperty.Name);
                        else optionClass.RemoveEnabledValue(editor.RelatedProperty.Name);
                    };
                }

                // Numbered after the label, so tabbing goes from label to editor for each
                // property.
                control.TabIndex = tabCount++;

                if (attr.Height != 0)
                {
                    control.Height = attr.Height;
                    control.Dock = DockStyle.Top;
                }
                else
                {
                    control.Dock = DockStyle.Top;
                }

                // The editor goes in the row after the label, or in the band's first row when
                // there is no label.
                tlayout.Controls.Add(control, leftSide ? 0 : 2, rowStart + (attr.SkipLabel ? 0 : 1));

                // rowSpan is 3 only when both a label and a description are shown; the description
                // then takes the band's last row.
                if (rowSpan == 3)
                {
                    Label label = new Label();
                    label.AutoSize = true;
                    label.Text = StringTable.GetString(attr.Description);
                    label.Margin = new Padding(2, 0, 2, 6);
                    tlayout.Controls.Add(label, leftSide ? 0 : 2, rowStart + rowSpan - 1);
                   
                    if(attr.ColSpan)
                        tlayout.SetColumnSpan(label, 3);
                }

                // A full-width property leaves the count even, so the next one starts on the left.
                if (attr.ColSpan)
                {
                    tlayout.SetColumnSpan(control, 3);
                    count += count % 2;
                }

                // Each pass checks every dependent editor gathered so far. When the property it
                // depends on already has an editor, a new validation object sets the dependent
                // control's enabled state now and again on each change of that editor's value.
                foreach (var key in dependentControls.Keys)
                {
                    ComponentModel.IEditor editor;
                    if (nameMap.TryGetValue(key.DependentOn, out editor))
                    {
                        var fun = (ComponentModel.IValidationFunction)Activator.CreateInstance(key.ValidationFunction);
                        var dependentControl = dependentControls[key];
                        editor.ValueChanged += (o, ev) => { dependentControl.Enabled = fun.Validate(editor.Value); };
                        dependentControl.Enabled = fun.Validate(editor.Value);
                    }
                }
            }

            // Cached so QueryOptions and ApplyChanges can find the page from its options instance.
            Pages.Add(optionClass, tlayout);
            
            return tlayout;
        }

        /// <summary>
        /// Checks only the direct children of each page's table, which is where RenderOptions puts
        /// every editor. Values are written back even when unchanged; IsDirty affects only the
        /// restart result.
        /// </summary>
        public bool ApplyChanges()
        {
            bool restartRequired = false;

            foreach (var optionClass in Pages.Keys)
            {
                foreach (Control control in Pages[optionClass].Controls)
                {
                    if (control is ComponentModel.IEditor)
                    {
                        ComponentModel.IEditor item = (ComponentModel.IEditor)control;
                        if (SpecialProperties.FirstOrDefault(p => p == item.RelatedProperty) != null && item.IsDirty)
                            restartRequired = true;

                        item.RelatedProperty.SetValue(optionClass, item.Value, null);
                    }
                }
            }

            return restartRequired;
        }

        /// <summary>
        /// Default picks by property type: bool and enums get a drop-down list, int and long an
        /// integer editor, Color and Credentials their own editors, and anything else a text box.
        /// Custom creates ControlType, which must implement IEditor and have a parameterless
        /// constructor.
        /// </summary>
        private ComponentModel.IEditor CreateEditor(ComponentModel.EditorAttribute attr, PropertyInfo pi)
        {
            switch (attr.Editor)
            {
                case ComponentModel.PropertyEditor.Default:
                    if (pi.PropertyType == typeof(bool) || pi.PropertyType.IsSubclassOf(typeof(Enum)))
                        return new DropDownList();
                    else if (pi.PropertyType == typeof(Color))
                        return new ColorPicker();
                    else if (pi.PropertyType == typeof(Credentials))
                        return new CredentialsEditor();
                    else if (pi.PropertyType == typeof(int) || pi.PropertyType == typeof(long))
                        return new IntEditor();
                    else
                        return new TextEditor();

                case ComponentModel.PropertyEditor.ComboBox:
                    return new DropDownList();
                    
                case ComponentModel.PropertyEditor.FlagsEditor:
                    return new FlagsEditor();

                case ComponentModel.PropertyEditor.TextBox:
                   return new TextEditor();
                    
                case ComponentModel.PropertyEditor.ColorPicker:
                    return new ColorPicker();
                    
                case ComponentModel.PropertyEditor.FolderPicker:
                    return new FolderPicker();
                    
                case ComponentModel.PropertyEditor.IntEditor:
                    return new IntEditor();
                    
                case ComponentModel.PropertyEditor.MultilineTextBox:
                    return new TextEditor() { Multiline = true };
                    
                case ComponentModel.PropertyEditor.CredentialsEditor:
                    return new CredentialsEditor();

                case ComponentModel.PropertyEditor.DirectoryTextBox:
                    return new TextEditor() { AutoCompleteMode = AutoCompleteMode.Append, AutoCompleteSource = AutoCompleteSource.FileSystemDirectories };
                    
                case ComponentModel.PropertyEditor.FilePicker:
                    return new FilePicker();

                case ComponentModel.PropertyEditor.LanguageComboBox:
                    return new LanguagesDropDownList();

                case ComponentModel.PropertyEditor.EncodingComboBox:
                    return new EncodingDropDownList();

                case ComponentModel.PropertyEditor.Custom:
                    return (ComponentModel.IEditor)Activator.CreateInstance(attr.ControlType);

                default:
                    return null;
            }
        }

        /// <summary>
        /// SkipHeader leaves out the title row, and AllowDefault turns labels into enabling
        /// checkboxes. Both affect only pages rendered after they are set.
        /// </summary>
        public bool SkipHeader { get; set; }
        public bool AllowDefault { get; set; }
        
        internal Dictionary<ComponentModel.Options, Control> Pages { get; private set; }
        internal List<PropertyInfo> SpecialProperties { get; private set; }
    }
}
