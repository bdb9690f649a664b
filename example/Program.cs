/*
 * Starts one console mode chosen by the first argument. The CommandApp with its sum, wait and
 * hello commands is built before the mode is checked, and the app and loop modes use it. The
 * simple mode keeps Person records in a YamlDatabase, and both undo modes drive a Counter through
 * an AddCommand. Any other argument, or none, prints the list of modes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommandPatternLib;
using SimpleYamlDBLib;
using Example;

// One mode per loop of the libraries: dotnet run --project example -- MODE [folder]
string mode = args.Length > 0 ? args[0] : "";
var repository = new CommandRepository();
var app = new CommandApp(repository);
// Commands given a category, here math, are listed under it, while hello goes to root.
app.RegisterCommand("sum", p => Console.WriteLine(p.Select(int.Parse).Sum()), "prints the sum of its whole numbers", "math");
app.RegisterCommand("wait", async p =>
{
    await Task.Delay(int.Parse(p[0]));
    Console.WriteLine($"waited {p[0]} ms");
}, "waits N ms", "math");
app.RegisterCommand("hello", p => Console.WriteLine("hello " + p[0]), "greets NAME");

if (mode == "app")
{
    await app.RunAsync();
}
else if (mode == "loop")
{
    // The loop mode runs only the current category, so hello is not reachable there.
    repository.SetCurrentCategory("math");
    await new CommandLoop { commandRepository = repository }.RunAsync();
}
else if (mode == "simple")
{
    var db = new YamlDatabase(args.Length > 1 ? args[1] : null);
    var simple = new SimpleCommandApp();
    // Save returns the new Id, so add prints the number that find, edit and delete take.
    simple.RegisterCommand("add", p => Console.WriteLine(db.Save((Person)UIFunctions.InputProperties(new Person()))), "adds a person and prints its Id", typeof(object));
    simple.RegisterCommand("list", p => db.LoadAll<Person>().ForEach(UIFunctions.Print), "prints all persons", typeof(object));
    simple.RegisterCommand("find", p =>
    {
        var person = db.Find<Person>(int.Parse(p[0]));
        if (person == null)
            Console.WriteLine("not found");
        else
            UIFunctions.Print(person);
    }, "find N: prints person N", typeof(object));
    simple.RegisterCommand("edit", p =>
    {
        var persons = db.LoadAll<Person>();
        // The Id is parsed inside the predicate, so with no persons stored even a non-numeric
        // argument prints "not found".
        var person = persons.Find(x => x.Id == int.Parse(p[0]));
        if (person == null)
            Console.WriteLine("not found");
        else
        {
            UIFunctions.EditObject(person);
            // The edited person is saved along with the whole loaded list, which replaces what was
            // stored.
            db.Save(persons);
        }
    }, "edit N: edits person N with the arrow keys, Escape saves", typeof(object));
    simple.RegisterCommand("delete", p => Console.WriteLine(db.Delete<Person>(int.Parse(p[0]))), "delete N: deletes person N", typeof(object));
    await simple.RunAsync();
}
else if (mode == "undo")
{
    var invoker = new URCommandInvoker(new Counter());
    invoker.AddCommand("add", new AddCommand(), x => true);
    await new URCommandLoop(invoker).RunAsync();
}
else if (mode == "undo-generic")
{
    var invoker = new URCommandInvoker<Counter>(new Counter());
    invoker.AddCommand("add", new AddCommand(), x => true);
    await new CommandLoop<Counter>(invoker).RunAsync();
}
else
{
    // Printed for an unknown or missing mode.
    Console.WriteLine("modes: app, loop, simple [folder], undo, undo-generic");
}
