/*
 * Four symbol states; OK is 0, the others count up to 3.
 */
namespace ALADIN.ALADINWinForms
{
    enum SymbolState
    {
        OK = 0,
        OKreservation,
        NotOk,
        Idle
    }
}
