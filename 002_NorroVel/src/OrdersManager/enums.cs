/*
 * Declares the validity states and the processing stages of books and orders, and each enum ends
 * with an UNDEF member.
 */
namespace NorroVel.OrdersManager
{
    public enum State
    {
        VALID,
        INVALID,
        UNDEF
    }

    public enum ProcessState
    {
        BOOK_TO_DISPLAY,
         BOOK_CONTROL_MANUAL,   
         BOOK_CONTROL_AUTO,    
        BOOK_CONTROL_FUSION,    
        ORDER_TO_PRINT_ORDER,    
        ORDER_TO_PRINT_BOOKORDER,    
        ORDER_PRINTED,    
         ORDER_WAITING, 
        UNDEF
    }
}
