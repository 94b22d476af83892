using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValneTix.UI
{
    /// <summary>
    /// Routes UI commands by name: each control carries its command name in Tag, and the map calls
    /// the presenter command registered under that name. A name not registered here is passed up to
    /// the parent map, so a tab can fall back to the main window's commands.
    /// </summary>
    internal class CommandMap
    {
        private readonly CommandMap m_parent;
        private readonly Dictionary<string, Func<bool>> m_commands = new Dictionary<string, Func<bool>>();

        public CommandMap(CommandMap parent)
        {
            m_parent = parent;
        }

        public void Register(string name, Func<bool> command)
        {
            m_commands[name] = command;
        }

        /// <summary>
        /// Runs the command named by the Tag of the control or tool strip item that raised the event.
        /// </summary>
        public bool ProcessControlEvent(object sender)
        {
            object tag = null;
            if (sender is Control)
                tag = ((Control)sender).Tag;
            else if (sender is ToolStripItem)
                tag = ((ToolStripItem)sender).Tag;

            string name = tag as string;
            if (string.IsNullOrEmpty(name))
                return false;
            return InvokeCommand(name);
        }

        /// <summary>
        /// False when no map in the chain knows the name, or when the command itself fails.
        /// </summary>
        public bool InvokeCommand(string name)
        {
            Func<bool> command;
            if (m_commands.TryGetValue(name, out command))
                return command();
            return m_parent != null && m_parent.InvokeCommand(name);
        }
    }
}
