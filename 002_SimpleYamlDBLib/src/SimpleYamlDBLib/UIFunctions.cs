/*
 * A keyboard-driven console editor that walks an object's public properties by reflection.
 * PropertyInputMenu lists each property name with its value and moves a shared static highlight
 * with the arrow keys. On Enter it passes the highlighted property to EditProperty, and on Escape
 * it returns the same object. EditProperty and InputProperty let the user pick bool and enum
 * values from a list drawn by displayMenu. For other types they convert typed text with
 * Convert.ChangeType. EditObject and InputProperties run the menu between calls to
 * SaveConsoleScreen and RestoreConsoleScreen.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.IO;

namespace SimpleYamlDBLib
{
    public class UIFunctions
    {
        /// <summary>
        /// Highlight position shared by DisplayPropertyValues, DisplayProperties and
        /// PropertyInputMenu; because it is static, there is one position per process, not one per
        /// menu.
        /// </summary>
        private static int currentIndex = 0;
        /// <summary>
        /// Holds the text that RestoreConsoleScreen prints after clearing the console;
        /// SaveConsoleScreen replaces it with a new writer on each call.
        /// </summary>
        private static StringWriter consoleBuffer = new StringWriter();
        /// <summary>
        /// Lines and values are paired by index, so values needs at least as many entries as lines,
        /// or the loop throws IndexOutOfRangeException.
        /// </summary>
        public static void DisplayPropertyValues(string[] lines, object[] values)
        {
            // Display each line with the current index highlighted in a different color
            for (int i = 0; i < lines.Length; i++)
            {
                if (i == currentIndex)
                {
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine($"> {lines[i]}: {values[i]}");
                    Console.ResetColor(); // Reset text color to default
                }
                else
                {
                    Console.WriteLine($"{lines[i]}: {values[i]}");
                }
            }
        }

        public static void DisplayProperties(object obj, PropertyInfo[] properties)
        {
            // Display each line with the current index highlighted in a different color
            for (int i = 0; i < properties.Length; i++)
            {
                // A null property value prints as the word null rather than as empty text.
                var value = properties[i].GetValue(obj)?.ToString() ?? "null";
                if (i == currentIndex)
                {
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine("> " + properties[i].Name + ": " + value);
                    Console.ResetColor(); // Reset text color to default
                }
                else
                {
                    Console.WriteLine(properties[i].Name + ": " + value);
                }
            }
        }
        public static void EditProperty(object obj, PropertyInfo property)
        {
            // Actual implementation of property editing
            SaveConsoleScreen();
            Console.Clear();
            var currentValue = property.GetValue(obj)?.ToString() ?? "null";
            Console.WriteLine("Editing " + property.Name + " (current: " + currentValue + ")");

            // Bool and enum properties are picked from a fixed list instead of typed in, so no
            // text parsing is involved for them.
            if (property.PropertyType == typeof(bool))
            {
                // Select bool value
                var value = displayMenu(new ArrayList(new[] { true, false }), property.GetValue(obj), property.Name);
                property.SetValue(obj, value);
            }
            else if (property.PropertyType.IsEnum)
            {
                // Select enum value
                var value = displayMenu(new ArrayList(Enum.GetValues(property.PropertyType)), property.GetValue(obj), property.Name);
                property.SetValue(obj, value);
            }
            else
            {
                // Other types, ask for new value
                Console.Write("Enter new value: ");
                var input = Console.ReadLine();
                // Blank or whitespace-only input leaves the property unchanged.
                if (!string.IsNullOrWhiteSpace(input))
                {
                    try
                    {
                        // ChangeType parses the text into the property's type: "42" for an int
                        // property gives 42, while "abc" throws FormatException, which is caught
                        // below and leaves the old value in place.
                        var convertedValue = Convert.ChangeType(input, property.PropertyType);
                        property.SetValue(obj, convertedValue);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error: Could not set value. " + ex.Message);
                    }
                }
            }
            RestoreConsoleScreen();
        }
        /// <summary>
        /// Edits obj in place through the property menu and returns that same instance once Escape
        /// is pressed.
        /// </summary>
        public static object EditObject(object obj)
        {
            SaveConsoleScreen();
            var ret = PropertyInputMenu(obj, EditProperty);
            RestoreConsoleScreen();
            return ret;
        }

        /// <summary>
        /// Prints every public property as Name:Value without highlighting; a null value is
        /// formatted as empty text.
        /// </summary>
        public static void Print(object obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            foreach (var property in properties)
            {
                Console.WriteLine("{0}:{1}", property.Name, property.GetValue(obj));
            }
        }
        /// <summary>
        /// Same flow as EditObject: edits obj in place through PropertyInputMenu with EditProperty
        /// and returns the same instance.
        /// </summary>
        public static object InputProperties(object obj)
        {
            SaveConsoleScreen();
            var ret = PropertyInputMenu(obj, EditProperty);
            RestoreConsoleScreen();
            return ret;
        }
        /// <summary>
        /// Same value handling as EditProperty, but without calling SaveConsoleScreen or
        /// RestoreConsoleScreen around it.
        /// </summary>
        public static void InputProperty(object obj, PropertyInfo property)
        {
            Console.Clear();
            Console.WriteLine("Enter value for " + property.Name + ":");

            if (property.PropertyType.IsEnum)
            {
                // Handle enum input
                var value = displayMenu(new ArrayList(Enum.GetValues(property.PropertyType)), property.GetValue(obj), property.Name);
                property.SetValue(obj, value);
            }
            else if (property.PropertyType == typeof(bool))
            {
                var value = displayMenu(new ArrayList(new[] { true, false }), property.GetValue(obj), property.Name);
                property.SetValue(obj, value);
            }
            else
            {
                Console.Write("Enter new value: ");
                var input = Console.ReadLine();
                if (!string.IsNullOrWhiteSpace(input))
                {
                    try
                    {
                        var value = Convert.ChangeType(input, property.PropertyType);
                        property.SetValue(obj, value);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error: Could not set value. " + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Resets the shared highlight to the first property, then reads keys until Escape; the
        /// arrows wrap around, so with 3 properties Up on index 0 goes to 2 and Down on index 2
        /// goes back to 0.
        /// </summary>
        private static object PropertyInputMenu(object obj, Action<object, PropertyInfo> action)
        {
            var properties = obj.GetType().GetProperties();
            currentIndex = 0;
            DisplayPropertyValues((from x in properties select x.Name).ToArray(), (from y in properties select y.GetValue(obj)).ToArray());
            while (true)
            {
                // Passing true keeps the pressed key from being echoed into the drawn menu.
                var key = Console.ReadKey(true);

                if (key.Key == ConsoleKey.UpArrow)
                {
                    currentIndex = (currentIndex == 0) ? properties.Length - 1 : currentIndex - 1;
                }
                else if (key.Key == ConsoleKey.DownArrow)
                {
                    currentIndex = (currentIndex == properties.Length - 1) ? 0 : currentIndex + 1;
                }
                else if (key.Key == ConsoleKey.Enter && properties.Length > 0)
                {
                    // The Length check above skips Enter when the type has no public properties,
                    // since there would be nothing to index.
                    action(obj, properties[currentIndex]);
                }
                else if (key.Key == ConsoleKey.Escape)
                {
                    break;
                }
                // Redraw the lines after each key press
                Console.Clear();
                // Values are read again from obj on every pass, so a change made by action shows
                // in the next drawing.
                DisplayPropertyValues((from x in properties select x.Name).ToArray(), (from y in properties select y.GetValue(obj)).ToArray());
            }
            // Returns the instance that came in; all changes were made directly on it.
            return obj;
        }

        /// <summary>
        /// Shows arr as a selectable list; Enter returns the highlighted entry and Escape returns
        /// currentObj unchanged.
        /// </summary>
        private static object displayMenu(ArrayList arr, object currentObj, string Subject)
        {
            // ArrayList.IndexOf compares with Equals, so a boxed bool or enum value matches its
            // list entry and the highlight starts on the current value.
            int index = arr.IndexOf(currentObj);
            // Starts as the current value so that leaving with Escape keeps the property as it
            // was.
            object ret = currentObj;
            while (true)
            {
                // Clear the console and redraw the selection
                Console.Clear();
                Console.WriteLine($"Select value for :{Subject} |current value:{currentObj}");
                for (int i = 0; i < arr.Count; i++)
                {
                    if (i == index)
                    {
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        Console.WriteLine($"> {arr[i]}"); // Mark the current selection
                        Console.ResetColor();
                    }
                    else
                    {
                        Console.WriteLine($"{arr[i]}");
                    }
                }

                var key = Console.ReadKey(true);

                if (key.Key == ConsoleKey.UpArrow)
                {
                    // Wraps around like the property menu: Up on the first entry moves to the
                    // last.
                    index = (index == 0) ? arr.Count - 1 : index - 1;
                }
                else if (key.Key == ConsoleKey.DownArrow)
                {
                    index = (index == arr.Count - 1) ? 0 : index + 1;
                }
                else if (key.Key == ConsoleKey.Enter)
                {
                    ret = arr[index];
                    break; // Selection is made, exit loop
                }
                else if (key.Key == ConsoleKey.Escape)
                {
                    break;
                }
            }
            return ret;
        }
        private static void SaveConsoleScreen()
        {
            consoleBuffer = new StringWriter();
            var originalOut = Console.Out;
            Console.SetOut(consoleBuffer);
            originalOut.Write(consoleBuffer.ToString());
            Console.SetOut(originalOut);
        }
        private static void RestoreConsoleScreen()
        {
            Console.Clear();
            Console.WriteLine(consoleBuffer.ToString());
        }
    }
}
