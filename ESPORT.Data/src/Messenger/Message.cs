// Represents a message.
namespace ESPORT.Data.Messenger
{
    /// <summary>
    /// Represents a message.
    /// </summary>
    public class Message
    {
        /// <summary>
        /// Recepients of the email.
        /// </summary>
        public string To { get; set; }

        /// <summary>
        /// Subject of the email.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Cotnent of the email.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Langauge of the email.
        /// </summary>
        public string Language { get; set; }
    }
}
