/*
 * Keeps commands and their help texts in two dictionaries keyed by the same name. It runs a
 * command by exact-name lookup and formats all help texts into one listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public class CommandList : ICommandList
    {
        private readonly Dictionary<string, Func<string[], Task>> commands = new Dictionary<string, Func<string[], Task>>();
        private readonly Dictionary<string, string> helps = new Dictionary<string, string>();

        public void AddCommand(string StrCommand, Action<string[]> command, string help)
        {
            // Dictionary.Add throws ArgumentException on a duplicate name before helps is touched,
            // so the two dictionaries stay in step.
            commands.Add(StrCommand, (parameters) =>
            {
                return Task.Run(() => command(parameters));
            });
            helps.Add(StrCommand, help);
        }
        public void AddCommandAsync(string StrCommand, Func<string[], Task> command,string help)
        {
            commands.Add(StrCommand, command);
            helps.Add(StrCommand, help);
        }

        public async Task ExecuteAsync(string StrCommand, string[] parameters)
        {
            // Lookup is case-sensitive, and an unknown name does nothing.
            if (commands.ContainsKey(StrCommand))
            {
                await commands[StrCommand](parameters);
            }
        }

        public IEnumerable<string> GetCommandNames() => commands.Keys;

        public string GetHelp()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in helps)
            {
               // The line break is written before each entry, so the text starts with an empty
               // line followed by lines like '   add - Adds numbers'.
               sb.AppendLine();
               sb.AppendFormat("   {0} - {1}", item.Key, item.Value);
            }

            return sb.ToString();
        }
    }
}
