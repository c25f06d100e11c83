/*
 * Data class holding one user's fields as settable properties; it is partial, so another
 * declaration may add members to it.
 */
namespace SharedLayoutExample.Models
{
    public partial class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string Gender { get; set; }
        public string type { get; set; }
    }
}
