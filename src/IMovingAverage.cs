namespace JalsaTor
{
    /// <summary>
    /// The members of a smoothing filter that its users call; Filter implements it.
    /// </summary>
    interface IMovingAverage
    {
        float Average { get; }

        void AddSample(float newValue);

        void ClearSamples();

        void InitializeSamples(float v);
    }
}
