namespace Example
{
    // The "Loading" scene that StartButtom opens.
    public static class SceneLoading
    {
        public static void Build()
        {
        }
    }
}
