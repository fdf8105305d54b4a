/// <summary>
/// Enum na qual define qual é a direção da Rect relativa a janela do jogo.
/// </summary>
public enum PosicoesRect{
	/// <summary>
	/// The CENTRALIZADO ho.
	/// </summary>
	centralizadoHorizontal,
	/// <summary>
	/// The CENTRALIZADO ve.
	/// </summary>
	centralizadoVertical,
	/// <summary>
	/// The CENTRALIZADO ho ve.
	/// </summary>
	centralizadoHorizontalVertical
}

/// <summary>
/// <para>O enum para utilizar no método SecondsToString na qual representa os formatos diferentes que o tempo pode ser representado.</para>
/// </summary>
public enum SimpleTimeFormat{
	_00h_00m_00ms,
	
	_00h_00m_00s,
	
	_00m_00ms,
	
	_00m_00s,
	
	_00s
}
