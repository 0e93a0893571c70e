namespace com.dranelio.factory.admin
{
    /// <summary>
    /// A results-feed discipline: its code and its title, as listed by DeltatreDisciplineFactory.
    /// </summary>
    public class Discipline
    {
        public string Code { get; set; }
        public string Title { get; set; }
    }
}
