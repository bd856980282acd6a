namespace Galmevo.RMLibrary.Forms {
    public enum WebGenType {
        WebGen100,
        WebGen200,
        NotWenGen
    }
}
