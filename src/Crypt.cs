namespace JalsaTor
{
    /// <summary>
    /// The key-file scheme behind the feature file check is not part of this source. CheckFile
    /// neither opens nor reads the file, and refuses every serial and every file.
    /// </summary>
    public static class Crypt
    {
        public struct CheckResult
        {
            public bool result;
        }

        public static CheckResult CheckFile(int serial, string path)
        {
            return new CheckResult { result = false };
        }
    }
}
