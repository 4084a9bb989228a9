/*
 * Exception carrying a list of error messages and an HTTP status code, 400 Bad Request unless
 * given. List constructors join the errors with ", " as the message; string constructors add the
 * message as the single error.
 */
using System.Net;

namespace Solvemex.MS.Common.Models.Exceptions
{
    public class SolvemexException : Exception
    {
        public List<string> Errors { get; set; } = [];
        public HttpStatusCode statusCode { get; set; } = HttpStatusCode.BadRequest;
        public SolvemexException(List<string> errors) : base(string.Join(", ", errors))
        {
            // The caller's list object is stored, so later changes to it show in Errors.
            Errors = errors;
        }
        public SolvemexException(List<string> errors, HttpStatusCode statusCode) : base(string.Join(", ", errors))
        {
            Errors = errors;
            this.statusCode = statusCode;
        }

        public SolvemexException(string message) : base(message)
        {
            this.Errors.Add(message);
        }
        public SolvemexException(string message, HttpStatusCode statusCode) : base(message)
        {
            this.Errors.Add(message);
            this.statusCode = statusCode;
        }
    }
}
