using Livet;

namespace LivetDecoderApp.Models
{
    public class Model : NotificationObject
    {
    }
}
