/*
 * Runs each console loop of the command library on scripted input and checks what it prints. Run
 * swaps the console for a script and a fresh StringWriter and waits for the loop to end. Lines
 * reduces the captured text to printed results, and WaitFor and Text poll for output that
 * CommandApp writes from background commands. Both undo tests expect the same States list.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommandPatternLib;
using Example;
using Xunit;

namespace CommandPatternLib.Tests
{
    // Every loop reads and writes the console, so all its tests stay in this one class: xunit runs them one by one
    public class ConsoleLoopTests
    {
        /// <summary>
        /// Ten states for fifteen inputs, because the first undo, the refused line, a third undo or
        /// redo in a row and the last undo print nothing: add 5 gives 5, add 3 gives 8, two undos
        /// give 5 and 0, two redos give 5 and 8, then undo 5, add 1 gives 6, undo 5, undo 0.
        /// </summary>
        private static readonly string[] States = { "Value: 5", "Value: 8", "Value: 5", "Value: 0", "Value: 5", "Value: 8", "Value: 5", "Value: 6", "Value: 5", "Value: 0" };

        private static async Task<StringWriter> Run(Func<Task> loop, params string[] lines)
        {
            var output = new StringWriter();
            // The trailing newline ends the last line too, so the loop must stop by itself once
            // the script runs out.
            Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
            Console.SetOut(output);
            // a loop that does not end at the end of input fails here instead of hanging
            await Task.Run(loop).WaitAsync(TimeSpan.FromSeconds(10));
            return output;
        }

        // CommandApp runs commands in the background: wait until their output is written
        private static void WaitFor(StringWriter output, params string[] texts)
        {
            // Polls for up to five seconds and reads the text again on each try; the asserts after
            // it name any text still missing.
            SpinWait.SpinUntil(() => texts.All(Text(output).Contains), 5000);
            foreach (var text in texts)
                Assert.Contains(text, Text(output));
        }

        private static string Text(StringWriter output)
        {
            // Locking Console.Out, the synchronized writer that SetOut installs, keeps a
            // background command from writing while the text is copied.
            lock (Console.Out)
            {
                return output.ToString();
            }
        }

        /// <summary>
        /// Splitting on '&gt;' and newlines and dropping empty pieces removes prompts and blank
        /// lines, so "&gt; 42\n&gt; " becomes { "42" }.
        /// </summary>
        private static string[] Lines(StringWriter output) => output.ToString().Split('>', '\n').Select(x => x.Trim()).Where(x => x.Length > 0).ToArray();

        private static CommandApp NewApp(CommandRepository repository)
        {
            var app = new CommandApp(repository);
            // hello has no category and so lands in root, while sum and wait go to math.
            app.RegisterCommand("hello", p => Console.WriteLine("hello " + p[0]), "greets");
            app.RegisterCommand("sum", p => Console.WriteLine(p.Select(int.Parse).Sum()), "adds", "math");
            app.RegisterCommand("wait", async p =>
            {
                await Task.Delay(int.Parse(p[0]));
                Console.WriteLine("waited " + p[0]);
            }, "waits", "math");
            return app;
        }

        [Fact]
        public async Task CommandAppRunsCommandsOfRootAndOfTheChosenCategory()
        {
            var app = NewApp(new CommandRepository());

            var output = await Run(app.RunAsync, "help", "hello Ann", "cc", "7");
            WaitFor(output, "  - hello", "hello Ann", "1. root", "2. math", "Invalid selection.");

            // Commas and spaces both separate parameters: "sum 1, 2 39" gives 1+2+39 = 42, and
            // "sum 4 x" fails in int.Parse, which is reported as an error.
            output = await Run(app.RunAsync, "cc", "2", "help", "sum 1, 2 39", "wait 10", "sum 4 x", "exit", "cc");
            WaitFor(output, "Switched to category: math", "  - wait", "42", "waited 10", "Error executing command: ");
            Assert.DoesNotContain("Invalid selection.", Text(output));
        }

        [Fact]
        public async Task SimpleCommandAppRunsTheCommandsOfItsList()
        {
            var list = new CommandList();
            list.AddCommand("sum", p => Console.WriteLine(p.Select(int.Parse).Sum()), "adds numbers");
            list.AddCommandAsync("hello", async p => Console.WriteLine(await Task.FromResult("hello " + p[0])), "greets");
            var app = new SimpleCommandApp();
            app.AddCommandList(list);

            var output = Lines(await Run(app.RunAsync, "help", "sum 20, 22", "hello Ann", "x"));

            Assert.Contains("sum - adds numbers", output);
            Assert.Contains("hello - greets", output);
            Assert.Contains("42", output);
            Assert.Contains("hello Ann", output);
            Assert.Contains("Unknown command: x", output);
            Assert.Equal(new[] { "sum", "hello" }, list.GetCommandNames());
            // Nothing after exit runs, so only prompts or blank lines are written.
            Assert.Empty(Lines(await Run(app.RunAsync, "exit", "x")));
        }

        [Fact]
        public async Task CommandLoopRunsOnlyTheCurrentCategory()
        {
            var repository = new CommandRepository();
            NewApp(repository);
            repository.SetCurrentCategory("math");

            var loop = new CommandLoop { commandRepository = repository };

            // This loop splits on commas: a bare sum adds no numbers and prints 0, and hello,
            // registered in root and not in math, prints nothing.
            Assert.Equal(new[] { "42", "0" }, Lines(await Run(loop.RunAsync, "sum,20,22", "sum", "hello,Ann")));
            Assert.Empty(Lines(await Run(loop.RunAsync, "exit", "sum,1")));
        }

        [Fact]
        public async Task URCommandLoopUndoesAndRedoes()
        {
            var invoker = new URCommandInvoker(new Counter());
            // The test expects the line whose third argument returns false to change and print
            // nothing.
            invoker.AddCommand("add", new AddCommand(), x => true);
            invoker.AddCommand("refused", new AddCommand(), x => false);

            var output = await Run(new URCommandLoop(invoker).RunAsync, "undo", "add,5", "refused,1", "add,3", "undo", "undo", "undo", "redo", "redo", "redo", "undo", "add,1", "undo", "undo", "undo");

            Assert.Equal(States, Lines(output));
            // "add" without an amount gets no parameters, not the last line's
            await Assert.ThrowsAsync<IndexOutOfRangeException>(() => Run(new URCommandLoop(invoker).RunAsync, "add,1", "add", "exit"));
        }

        [Fact]
        public async Task GenericCommandLoopUndoesAndRedoes()
        {
            var invoker = new URCommandInvoker<Counter>(new Counter());
            invoker.AddCommand("add", new AddCommand(), x => true);

            // The double space in "add  5" must still give 5, so an empty piece cannot become the
            // first parameter.
            var output = await Run(new CommandLoop<Counter>(invoker).RunAsync, "undo", "add  5", "add 3", "undo", "undo", "undo", "redo", "redo", "redo", "undo", "add 1", "undo", "undo", "undo");

            Assert.Equal(States, Lines(output));
            await Assert.ThrowsAsync<IndexOutOfRangeException>(() => Run(new CommandLoop<Counter>(invoker).RunAsync, "add 1", "add", "exit"));
        }
    }
}
