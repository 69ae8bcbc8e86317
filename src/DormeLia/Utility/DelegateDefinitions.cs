/*
 * Declares generic delegate types for filters, for functions of zero to six parameters, for
 * equality tests and for comparisons. Each FunctionDelegate variant returns R from its inputs,
 * taken in order. FilterDelegate maps a value to another of the same type. CompareDelegate reports
 * order by the sign of its result. The fallbacks named in the summaries, Object.Equals and
 * IComparable.CompareTo, are not supplied by these declarations and must be chosen by whoever
 * takes the delegate.
 */
namespace DormeLia.Utility
{
    #region Filter

    public delegate T FilterDelegate<T>(T src);

    #endregion

    #region FunctionDelegate

    public delegate R FunctionDelegate<R>();

    public delegate R FunctionDelegate<R, P1>(P1 p1);

    public delegate R FunctionDelegate<R, P1, P2>(P1 p1, P2 p2);

    public delegate R FunctionDelegate<R, P1, P2, P3>(P1 p1, P2 p2, P3 p3);

    public delegate R FunctionDelegate<R, P1, P2, P3, P4>(P1 p1, P2 p2, P3 p3, P4 p4);

    public delegate R FunctionDelegate<R, P1, P2, P3, P4, P5>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5);

    public delegate R FunctionDelegate<R, P1, P2, P3, P4, P5, P6>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6);    

    #endregion

    #region EqualsDelegate

    /// <summary>
    /// 右辺と左辺に相関があるかを判定する.別途指定しない場合Object.Equals()メソッドが呼ばれます.
    /// </summary>
    /// <param name="val1">左辺</param>
    /// <param name="val2">右辺</param>
    /// <returns>一致していたらtrue.その他の場合はfalse.</returns>
    public delegate bool EqualsDelegate<T>(T val1, T val2);

    #endregion

    #region CompareDelegate

    /// <summary>
    /// 右辺と左辺を比較して,結果を返す.別途指定しない場合IComparable.CompareTo()が呼ばれます.
    /// </summary>
    /// <param name="val1">左辺</param>
    /// <param name="val2">右辺</param>
    /// <returns>左辺＝右辺の場合は0.
    /// 左辺＞右辺の場合は正（1）
    /// 左辺＜右辺の場合は負（-1）</returns>
    public delegate int CompareDelegate<T>(T val1, T val2);

    #endregion
}
