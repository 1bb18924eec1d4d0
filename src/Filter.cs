/*
 * Smooths a stream of float samples, either as a plain moving average over a circular buffer or as
 * a trimmed average that rejects spikes. In MinMax mode, once more than 200 samples have arrived,
 * AddSample replaces each large jump away from the previous average with that average, for up to
 * ten samples in a row. A jump that persists beyond that resets the whole window to the new level.
 * Average sorts a copy of the window, drops the lowest and highest values, and replaces the next
 * ones with the previous average when they stand far from their neighbours. The constructor fixes
 * the mode, and every method switches on it.
 */
using System;

namespace JalsaTor
{
    class Filter : IMovingAverage
    {
        public enum FilterTypesEnum
        {
            Standard,
            MinMax,
        }

        /// <summary>
        /// The window in arrival order, with the oldest value at index 0 and the newest at the last
        /// index; used only in MinMax mode.
        /// </summary>
        private float[] filterBuffer;
        /// <summary>
        /// A scratch copy that Average sorts. It is allocated once in the constructor, so reads do
        /// not allocate.
        /// </summary>
        private float[] filterBufferToSort;
        private FilterTypesEnum _filterType;
        
        // Circular buffer holding the input samples
        private CircularList<float> samples;
        // Keep track of unscaled total to zero DriftError
        private float total;

        /// <summary>
        /// The average taken at the start of the latest AddSample. Stage 1 compares new samples
        /// with it and stage 2 substitutes it for outliers; it starts at 0.
        /// </summary>
        private float averageOld;
        /// <summary>
        /// The largest gap allowed between the second and third smallest, or second and third
        /// largest, sorted values before the outer one of the pair is replaced.
        /// </summary>
        private int maxDiffStage2;
        /// <summary>
        /// The largest jump from averageOld a new sample may make before stage 1 treats it as a
        /// spike.
        /// </summary>
        private int maxDiffStage1;
        /// <summary>
        /// Counts every AddSample call in both modes; stage 1 stays off until the count exceeds
        /// 200.
        /// </summary>
        private uint sampleCount;
        /// <summary>
        /// The number of consecutive spikes; any sample within maxDiffStage1 of averageOld resets
        /// it.
        /// </summary>
        private int stage1FilterTimeOut;

        /// <summary>
        /// maxDiffStage2 is 400 for every lever. maxDiffStage1 is 2000 for both throttles and any
        /// other motor type, and 3000 for the spoiler, both reversers and the flaps. Standard mode
        /// needs at least one sample and MinMax at least five.
        /// </summary>
        public Filter(int numSamples, FilterTypesEnum filterType, DC_motorController.MotorTypes lever)
        {
            this.sampleCount = 0;

            switch (filterType)
            {
                case FilterTypesEnum.Standard:
                    if (numSamples <= 0)
                    {
                        throw new ArgumentOutOfRangeException("numSamples can't be negative or 0.");
                    }
                    samples = new CircularList<float>(numSamples);
                    total = 0;
                    _filterType = FilterTypesEnum.Standard;
                    break;

                case FilterTypesEnum.MinMax:
                    if(lever == DC_motorController.MotorTypes.throttle1Motor) 
                    {
                        maxDiffStage2 = 400;
                        maxDiffStage1 = 2000;
                    }
                    else if (lever == DC_motorController.MotorTypes.throttle2Motor)
                    {
                        maxDiffStage2 = 400;
                        maxDiffStage1 = 2000;
                    }
                    else if (lever == DC_motorController.MotorTypes.spoilerLeverMotor)
                    {
                        maxDiffStage2 = 400;
                        maxDiffStage1 = 3000;
                    }
                    else if (lever == DC_motorController.MotorTypes.reverser1Lever)
                    {
                        maxDiffStage2 = 400;
                        maxDiffStage1 = 3000;
                    }
                    else if (lever == DC_motorController.MotorTypes.reverser2Lever)
                    {
                        maxDiffStage2 = 400;
                        maxDiffStage1 = 3000;
                    }
                    else if (lever == DC_motorController.MotorTypes.flapsLever)
                    {
                        maxDiffStage2 = 400;
                        maxDiffStage1 = 3000;
                    }
                    else
                    {
                        maxDiffStage2 = 400;
                        maxDiffStage1 = 2000;
                    }

                    // Average reads sorted indices 1, 2, Length-3 and Length-2 and divides by
                    // Length-2. Five is therefore the smallest window: with sorted indices 0 to 4,
                    // indices 1 to 3 are averaged and the sum is divided by 3.
                    if (numSamples <= 4)
                    {
                        throw new ArgumentOutOfRangeException("numSamples can't be negative or 0.");
                    }
                    // Both arrays start as zeros, so until numSamples values have arrived the
                    // leftover zeros take part in the average.
                    this.filterBuffer = new float[numSamples];
                    this.filterBufferToSort = new float[numSamples];
                    _filterType = FilterTypesEnum.MinMax;
                    break;

                default:
                    break;
            }          
        }

        // Read-only property returns the average value
        public float Average
        {
            get
            {
                switch (_filterType)
                {
                    case FilterTypesEnum.Standard:
                        // AddSample, ClearSamples and InitializeSamples keep total in step with
                        // the stored samples, so this gives their mean without summing the buffer.
                        if (samples.Count > 0)
                        {
                            return total / samples.Count;
                        }
                        else
                        {
                            return 0;
                        }

                    case FilterTypesEnum.MinMax:
                        int i = 0;
                        float sum = 0.0f;
                        // Sorting a fresh copy leaves filterBuffer in arrival order, so the window
                        // keeps sliding and each read between samples gives the same value.
                        Array.Copy(filterBuffer, filterBufferToSort, filterBuffer.Length);
                        Array.Sort(filterBufferToSort);
                        // For example, take a window of five sorted to {0, 100, 1000, 1010, 1020}
                        // with averageOld 950. The gap between 100 and 1000 exceeds 400, so index
                        // 1 becomes 950, and the result is (950 + 1000 + 1010) / 3 ≈ 986.7. Index
                        // 0 is dropped either way.
                        if (Math.Abs(filterBufferToSort[1] - filterBufferToSort[2]) > maxDiffStage2)
                        {
                            filterBufferToSort[1] = this.averageOld;
                        }
                        if (Math.Abs(filterBufferToSort[filterBufferToSort.Length - 3] - filterBufferToSort[filterBufferToSort.Length - 2]) > maxDiffStage2)
                        {
                            filterBufferToSort[filterBufferToSort.Length - 2] = this.averageOld;
                        }
                        // Sums indices 1 to Length-2, leaving out the single lowest and single
                        // highest value.
                        for (i = 1; i < filterBufferToSort.Length - 1; i++)
                        {
                            sum += filterBufferToSort[i];
                        }
                        return sum / (filterBufferToSort.Length - 2);

                    default:
                        return 0;
                }
            }
        }

        public void AddSample(float newValue)
        {
            switch (_filterType)
            {
                case FilterTypesEnum.Standard:
                    // Subtract the last circular buffer value from the total if the
                    // buffer is full
                    if (samples.Count == samples.Length)
                    {
                        total -= samples.Value;
                    }

                    // store sample and keep a running total
                    samples.Value = newValue;
                    total += newValue;

                    // go to next point in circular buffer
                    samples.Next();
                    break;

                case FilterTypesEnum.MinMax:
                    // The last average is taken once per sample, from the window before it.
                    this.averageOld = Average;
                    // The oldest value at index 0 is dropped, and the freed last slot is filled
                    // below.
                    for (int i = 0; i <= filterBuffer.Length - 2; i++)      // move all values one to the left
                    {
                        filterBuffer[i] = filterBuffer[i + 1];
                    }
                    // For example, counting from the first spike, spikes 1 to 10 are replaced by
                    // averageOld and raise the counter to 10. The 11th spike in a row takes the
                    // else branch, which keeps its value and sets the counter to 11, and that
                    // triggers the reset below.
                    if ((Math.Abs(newValue - averageOld) > this.maxDiffStage1) && (sampleCount > 200))
                    {
                        if (this.stage1FilterTimeOut < 10)
                        {
                            newValue = averageOld;
                            this.stage1FilterTimeOut++;
                        }
                        else
                        {
                            this.stage1FilterTimeOut++;
                        }
                    }
                    else
                    {
                        this.stage1FilterTimeOut = 0;
                    }
                    if (this.stage1FilterTimeOut > 10)
                    {
                        // The window is refilled with the new level so the average follows it at
                        // once, and averageOld and the counter start again from there.
                        this.InitializeSamples(newValue);
                        averageOld = newValue;
                        this.stage1FilterTimeOut = 0;
                    }
                    filterBuffer[filterBuffer.Length - 1] = newValue;       // add new value to the right
                    break;

                default:
                    break;
            } 

            // increment the sample count for the next time AddSample is called
            this.sampleCount++;
        }

        // Clear sample buffer and zero DriftError
        public void ClearSamples()
        {
            // After clearing in MinMax mode, stage 1 still compares new samples with the
            // averageOld from before the clear.
            switch (_filterType)
            {
                case FilterTypesEnum.Standard:
                    total = 0;
                    samples.Clear();
                    break;

                case FilterTypesEnum.MinMax:
                    // In MinMax mode, averageOld, sampleCount and the timeout are left
                    // untouched.
                    for (int i = 0; i < filterBuffer.Length; i++)      // move all values to 0
                    {
                        filterBuffer[i] = 0;
                    }
                    break;

                default:
                    break;
            } 
        }

        /// <summary>
        /// Fills the whole buffer with v so that Average returns v at once; AddSample uses this in
        /// MinMax mode to jump to a new level.
        /// </summary>
        public void InitializeSamples(float v)
        {
            switch (_filterType)
            {
                case FilterTypesEnum.Standard:
                    samples.SetAll(v);
                    // Sets total to match a buffer whose slots all hold v; for example, v = 2 in 8
                    // slots gives 16.
                    total = v * samples.Length;
                    break;

                case FilterTypesEnum.MinMax:
                    for (int i = 0; i < filterBuffer.Length; i++)      // set all values to v
                    {
                        filterBuffer[i] = v;
                    }
                    break;

                default:
                    break;
            } 
        }
    }
}
