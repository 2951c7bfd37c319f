/*
 * Maps tag group names to state classes, then evaluates each tagged tool strip item's conditions
 * by reflection and combines the State flags the matching methods return. The registries are
 * static collections shared by every caller, so RegisterGroup and RegisterCommon have to run
 * before ApplyState; until then no method is found and every condition is skipped. ApplyState
 * recurses into drop-downs, so nested menu items are updated as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace AldaVio.Workspace.ComponentModel
{
    /// <summary>
    /// Reads item tags of the form "Group,Condition[,Condition]" and sets Enabled and Checked from
    /// the [EnableCondition] methods of the group's state class. A condition the group's class
    /// does not answer is looked up in the common classes.
    /// </summary>
    public static class EnableConditionManager
    {
        private static Dictionary<string, Type> groups = new Dictionary<string, Type>();
        private static List<Type> common = new List<Type>();

        public static void RegisterGroup(string group, Type stateClass)
        {
            // Registering a group name again replaces its class.
            groups[group] = stateClass;
        }

        public static void RegisterCommon(Type stateClass)
        {
            // Common classes are searched in the order they were added; adding one twice lists it
            // twice.
            common.Add(stateClass);
        }

        public static void ApplyState(ToolStripItemCollection items, IPage page)
        {
            foreach (ToolStripItem item in items)
            {
                string tag = item.Tag as string;
                if (!String.IsNullOrEmpty(tag))
                {
                    State.State state = Evaluate(tag, page);
                    item.Enabled = (state & State.State.Disabled) == 0;
                    if (item is ToolStripMenuItem)
                        ((ToolStripMenuItem)item).Checked = (state & State.State.Checked) != 0;
                }

                // Items without a tag are still descended into.
                var dropDown = item as ToolStripDropDownItem;
                if (dropDown != null && dropDown.HasDropDownItems)
                    ApplyState(dropDown.DropDownItems, page);
            }
        }

        /// <summary>
        /// Any disabled condition disables the item; any checked one checks it.
        /// </summary>
        public static State.State Evaluate(string tag, IPage page)
        {
            string[] parts = tag.Split(',');
            Type groupClass;
            // An unregistered group leaves groupClass null, so only the common classes can answer.
            groups.TryGetValue(parts[0].Trim(), out groupClass);

            // A tag with only a group name, such as "Log", runs no condition and returns Enabled
            // as it is.
            State.State result = State.State.Enabled;
            for (int i = 1; i < parts.Length; i++)
            {
                // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not
                // an EnableConditions member.
                var condition = (EnableConditions)Enum.Parse(typeof(EnableConditions), parts[i].Trim());
                // For "Download,HasAny,CanStop", each condition is looked up first in the Download
                // group's class and then in each common class in turn; the first method found is
                // used.
                MethodInfo method = FindCondition(groupClass, condition) ?? common.Select(t => FindCondition(t, condition)).FirstOrDefault(m => m != null);
                if (method != null)
                    result |= (State.State)method.Invoke(null, new object[] { page });
            }

            return result;
        }

        private static MethodInfo FindCondition(Type stateClass, EnableConditions condition)
        {
            if (stateClass == null)
                return null;

            // Only public static methods count, and the first one carrying the matching attribute
            // is used.
            return stateClass.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m =>
            {
                var attr = (EnableConditionAttribute)Attribute.GetCustomAttribute(m, typeof(EnableConditionAttribute));
                return attr != null && attr.Condition == condition;
            });
        }
    }
}
