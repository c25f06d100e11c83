/*
 * One comment row; userId and movieId hold keys as strings, set by HomeController.rate.
 */
namespace SharedLayoutExample.Models
{
    public partial class Comment
    {
        public int Id { get; set; }
        public string userId { get; set; }
        public string movieId { get; set; }
        public string Comment1 { get; set; }
    }
}
