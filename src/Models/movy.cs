/*
 * Data class with an integer id, a name and an integer rating.
 */
namespace SharedLayoutExample.Models
{
    public partial class movy
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Rating { get; set; }
    }
}
