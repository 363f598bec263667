/*
 * Result envelopes pair a success flag with a payload, and report failure either as a plain
 * message or as an Error holding outer and inner messages.
 */
namespace Device_Admin.Common
{
    public class Result<T>
    {
        public bool Succeed { get; set; }
        public T Data { get; set; }
        public string Msg { get; set; }
    }

    public class Result<T, E>
    {
        public bool IsGet { get; set; }
        public bool Succeed { get; set; }
        public T Data { get; set; }
        public Error<E> Error { get; set; }

        /// <summary>
        /// Creating the Error here means callers can set its messages without a null check.
        /// </summary>
        public Result()
        {
            this.Error = new Error<E>();
        }
    }

    public class Error<E>
    {
        public string Msg { get; set; }
        public string InnerErrorMsg { get; set; }
    }
}
