/*
 * Checks that YamlDatabase keeps persons in one file per type and hands out Ids. It also checks
 * that UIFunctions prints each property as a name:value line and edits properties from console
 * input. The UI tests send their console output to a throwaway writer and feed scripted lines as
 * input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using Xunit;

namespace SimpleYamlDBLib.Tests
{
    public class YamlDatabaseTests
    {
        [Fact]
        public void SaveFindAndDeleteKeepPersonsInTheirFile()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var db = new YamlDatabase(folder);

            // Ids are assigned on save, counting from 1 in an empty folder.
            Assert.Equal(1, db.Save(new Person { Name = "Ann", Role = Role.Admin }));
            Assert.Equal(2, db.Save(new Person { Name = "Bob" }));
            Assert.True(File.Exists(Path.Combine(folder, "Person.yaml")));
            Assert.Equal(new[] { "Ann", "Bob" }, db.LoadAll<Person>().Select(x => x.Name));
            Assert.Equal(Role.Admin, db.Find<Person>(1).Role);
            Assert.Null(db.Find<Person>(3));
            Assert.True(db.Delete<Person>(1));
            Assert.False(db.Delete<Person>(1));

            // Saving a list replaces the stored persons, so Bob is gone, and it keeps the list
            // order rather than sorting by Id.
            db.Save(new List<Person> { new Person { Id = 7, Name = "Cy" }, new Person { Id = 3, Name = "Di" } });
            Assert.Equal(new[] { "Cy", "Di" }, db.LoadAll<Person>().Select(x => x.Name));
            // The next Id is the highest stored Id plus one, 7 + 1 = 8, not the count of persons
            // plus one.
            Assert.Equal(8, db.Save(new Person { Name = "Ed" }));
            Directory.Delete(folder, true);
        }
    }

    // Both tests set the console, so they stay in this one class: xunit runs them one by one
    public class UIFunctionsTests
    {
        [Fact]
        public void PrintWritesNameValueLines()
        {
            var output = new StringWriter();
            Console.SetOut(output);

            UIFunctions.Print(new Person { Id = 1, Name = "Ann", Age = 30, Active = true, Role = Role.Admin });

            // Properties come in declaration order, each line ending in a newline, hence the final
            // empty piece.
            Assert.Equal(new[] { "Id:1", "Name:Ann", "Age:30", "Active:True", "Role:Admin", "" }, output.ToString().Split(Environment.NewLine));
        }

        [Fact]
        public void EditPropertySetsTypedValuesAndKeepsThemOnBadInput()
        {
            var person = new Person { Name = "Ann", Age = 30 };
            Console.SetOut(new StringWriter());
            // The third line "old" is not a number and the fourth line is empty, so Age stays 41
            // and Name stays Bob.
            Console.SetIn(new StringReader("Bob\n41\nold\n\n"));

            foreach (var name in new[] { "Name", "Age", "Age", "Name" })
                UIFunctions.EditProperty(person, typeof(Person).GetProperty(name));

            Assert.Equal("Bob", person.Name);
            Assert.Equal(41, person.Age);
        }
    }
}
