/*
 * Runs an interactive console shell whose commands are grouped into named categories held by an
 * ICommandRepository. Registration wraps each string-array delegate in an object-array delegate
 * and stores it under a category, and the overloads that take a category create it first. RunAsync
 * reads a line and handles the built-in words itself. Anything else goes to the repository as a
 * lower-cased command with parameters for the current category. The category starts as root and
 * changes through ChangeCategoryAsync, which sets CurrentCategory so the repository's selection
 * follows when the name exists.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
namespace CommandPatternLib
{
    public class CommandApp : ICommandApp
    {
        private readonly ICommandRepository commandRepository;
        /// <summary>
        /// Name of the category the shell lists and runs. It can hold a name the repository does
        /// not know, because the setter assigns it before the repository checks.
        /// </summary>
        private string currentCategory;

        public CommandApp(ICommandRepository commandRepository)
        {
            this.commandRepository = commandRepository;
            // The field is set directly, not through the property, so the repository's current
            // category stays unset here. RunAsync passes the category by name, so it does not
            // depend on that.
            this.currentCategory = "root";
            // Creating root makes sure the default category exists, so commands registered without
            // a category have somewhere to go.
            commandRepository.CreateCommandCategory(currentCategory);
        }

        // Current Category handling
        public string CurrentCategory
        {
            get => currentCategory;
            set
            {
                currentCategory = value;
                // The repository ignores names it does not know, so its selection changes only
                // when the category exists.
                commandRepository.SetCurrentCategory(currentCategory);
            }
        }

        // Adds a command with category
        public void RegisterCommand(string strCommand, Action<string[]> command, string help, string category)
        {
            // The category must be created first because the repository drops registrations for
            // unknown categories. Creating an existing one does nothing.
            commandRepository.CreateCommandCategory(category);
            commandRepository.RegisterCommand(category, strCommand, (parameters) =>
            {
                // Parameters arrive as object[]. Cast<string> works for the string arrays RunAsync
                // passes and throws InvalidCastException for non-string elements.
                command(parameters.Cast<string>().ToArray());
            });
        }

        // Adds a command with category to the current category
        public void RegisterCommand(string strCommand, Action<string[]> command, string help)
        {
            // No category is created here, so if currentCategory names no existing category the
            // repository drops the registration.
            commandRepository.RegisterCommand(currentCategory, strCommand, (parameters) =>
            {
                command(parameters.Cast<string>().ToArray());
            });
        }

        // Adds an asynchronous command with category
        public void RegisterCommand(string strCommand, Func<string[], Task> command, string help, string category)
        {
            commandRepository.CreateCommandCategory(category);
            // The async lambda binds to the Func<object[], Task> overload, so the repository can
            // await the command.
            commandRepository.RegisterCommand(category, strCommand, async (parameters) =>
            {
                await command(parameters.Cast<string>().ToArray());
            });
        }

        // Adds an asynchronous command with category to the current category
        public void RegisterCommand(string strCommand, Func<string[], Task> command, string help)
        {
            commandRepository.RegisterCommand(currentCategory, strCommand, async (parameters) =>
            {
                await command(parameters.Cast<string>().ToArray());
            });
        }

        public async Task RunAsync()
        {
            bool keepRunning = true;

            while (keepRunning)
            {
                Console.Write(CurrentCategory + "> ");
                // A null line means input has ended, so it is treated as exit.
                var input = Console.ReadLine() ?? "exit";

                if (string.IsNullOrEmpty(input))
                    continue;

                // Only the first space separates the command from the rest. The rest is split on
                // commas and spaces with empty pieces dropped, so 'Add 1, 2 3' gives command 'add'
                // and parameters 1, 2, 3.
                var parts = input.Split(new[] { ' ' }, 2);
                var command = parts[0].ToLower();
                string[] parameters = parts.Length > 1 ? parts[1].Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries) : Array.Empty<string>();

                if (command == "exit" || command == "quit")
                {
                    keepRunning = false;
                }
                else if (command == "clear" || command == "cls")
                {
                    Console.Clear();
                }
                else if (command == "help" || command == "?")
                {
                    Console.WriteLine($"Available Commands for Category {currentCategory}:");
                    foreach (var cmd in commandRepository.getCommands(CurrentCategory))
                    {
                        Console.WriteLine($"  - {cmd}");
                    }
                }
                else if(command == "changecategory" || command == "cc")
                {
                   await ChangeCategoryAsync();
                }
                else
                {
                    try
                    {
                        // The command runs on the thread pool and is not awaited, so the prompt
                        // returns at once and the command's output may interleave with it. Errors
                        // are reported by the continuation rather than reaching this loop.
                        Task.Run(async () =>
                        {
                            await commandRepository.ExecuteAsync(CurrentCategory,command, parameters);
                        }).ContinueWith(task =>
                        {
                            // A faulted task carries an AggregateException, and its inner
                            // exception holds the first error the command threw.
                            if (task.Exception != null)
                            {
                                Console.WriteLine("Error executing command: " + task.Exception.InnerException?.Message);
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        // Only failures while scheduling the task land here, not errors raised
                        // inside the command.
                        Console.WriteLine("Error scheduling command: " + ex.Message);
                    }
                }
            }
        }
        private async Task ChangeCategoryAsync()
        {
            Console.WriteLine("Available Categories:");
            var categories = commandRepository.getAllCategories().ToList();

            for (int i = 0; i < categories.Count; i++)
            {
                Console.WriteLine($"{i + 1}. {categories[i]}");
            }

            Console.Write("Enter the number of the category to switch to: ");
            // Choices are numbered from 1, so input 2 selects categories[1]. Non-numbers and
            // values outside 1..Count leave the category unchanged.
            if (int.TryParse(Console.ReadLine(), out int selectedIndex) && selectedIndex > 0 && selectedIndex <= categories.Count)
            {
                CurrentCategory = categories[selectedIndex - 1];
                Console.WriteLine("Switched to category: " + CurrentCategory);
            }
            else
            {
                Console.WriteLine("Invalid selection.");
            }
        }

    }
}
