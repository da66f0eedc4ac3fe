/*
 * Entity row for a user's message, holding name, email, phone and text under an integer Id.
 */
namespace NDV.Models
{
    public partial class UserMessage
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string PhoneNo { get; set; }
        public string Message { get; set; }
    }
}
