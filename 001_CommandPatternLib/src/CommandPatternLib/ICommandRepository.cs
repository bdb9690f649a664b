using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    /// <summary>
    /// Groups commands into named categories, one of which can be current. In CommandRepository,
    /// commands registered to a category take effect only once the category exists.
    /// </summary>
    public interface ICommandRepository
    {

        void CreateCommandCategory(string Category);
        //register del async command 
        void RegisterCommand(string Category,string strCommand, Func<object[],Task> action);

        //register del non async command
        void RegisterCommand(string Category, string strCommand, Action<object[]> action);

        // Get All Commands for a Category
        IEnumerable<string> getCommands(string Category);

        // Execute a Command in the current category
        Task ExecuteAsync(string command, object[] parameters);

        // Execute a Command within a specified Category
        Task ExecuteAsync(string Category, string command, object[] parameters);

        //set Current Category
        void SetCurrentCategory(string Category);

        // Get All Commands for the current category
        IEnumerable<string> getCommands();
        /// <summary>
        /// Get the names of all categories.
        /// </summary>
        IEnumerable<string> getAllCategories();
    }
    }
