using System;

/// <summary>
/// Despite the name, data always starts at index 0; Shrink moves the rest to the front.
/// </summary>
public class CircleBuffer
{
    /// <summary>
    /// buffer总长度
    /// </summary>
    public static int MAX_RECEIVE_BUFFER_SIZE = 2 * 1024 * 1024;
    /// <summary>
    /// 已用长度
    /// </summary>
    public int Length { get; internal set; }
    /// <summary>
    /// buffer
    /// </summary>
    public byte[] DataBuffer { get; internal set; }
    /// <summary>
    /// 空余长度
    /// </summary>
    public int LeftSpaceSize
    {
        get
        {
            return MAX_RECEIVE_BUFFER_SIZE - Length;
        }
    }

    public CircleBuffer()
    {
        // The size is read once here (2*1024*1024 = 2,097,152 bytes). Changing the static value
        // later makes LeftSpaceSize disagree with DataBuffer.Length.
        this.DataBuffer = new byte[MAX_RECEIVE_BUFFER_SIZE];
        Length = 0;
    }

    /// <summary>
    /// 扩大已用长度，表示添加了多少内容到循环Buffer中
    /// </summary>
    /// <param name="bufLength"></param>
    public void Enlarge(int bufLength)
    {
        // The caller writes bytes at DataBuffer[Length] first, then calls this. There is no bound
        // check, so bufLength must not exceed LeftSpaceSize.
        this.Length += bufLength;
    }

    /// <summary>
    /// 缩短数组，表示从循环Buffer中移除前Size长度的数据
    /// </summary>
    /// <param name="size"></param>
    public void Shrink(int size)
    {
        //收缩长度比长度还要大时，直接清除数据
        if (size >= this.Length)
        {
            Length = 0;
        }
        else
        {
            // Example: Length 10, Shrink(4) copies bytes 4-9 to 0-5 and Length becomes 6.
            // Array.Copy handles the overlapping ranges.
            Array.Copy(DataBuffer, size, DataBuffer, 0, Length - size);
            Length -= size;
        }
    }
}
