namespace Example
{
    public enum Role
    {
        /// <summary>
        /// Member is 0, so a Person without a Role set is a Member.
        /// </summary>
        Member,
        Admin
    }

    // What the simple mode keeps in its YamlDatabase
    public class Person
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Age { get; set; }
        public bool Active { get; set; }
        public Role Role { get; set; }
    }
}
