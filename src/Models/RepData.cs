/*
 * Result envelope holding a message and flags; resultData starts as boxed false rather than null,
 * so a null check on it fails until it is replaced.
 */
namespace 밴드등록기.Models
{
    public class RepData
    {
        public string Msg { get; set; } = string.Empty;
        public bool IsLogout { get; set; } = false;
        public bool IsExcept { get; set; } = false;
        public bool Abort { get; set; } = false;
        public object resultData { get; set; } = false;
    }
}
