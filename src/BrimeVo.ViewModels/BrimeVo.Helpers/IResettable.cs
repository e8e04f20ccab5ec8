namespace BrimeVo.Helpers
{
    /// <summary>
    /// Kann ungespeicherte Änderungen verwerfen.
    /// </summary>
    public interface IResettable
    {
        void ResetChanges();
    }
}
