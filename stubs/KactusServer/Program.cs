// Stand-in for the Kactus application server (the WCF service behind IKnmDpconWCF), which can't be
// had here. It speaks net.tcp itself (framing records, binary session encoding of the WCF client
// package) on 127.0.0.1, one session a connection, answering each call through Sesion.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using KnmDpconBD.ServiceReference;

namespace KactusServer
{
    public class Program
    {
        #region Definiciones

        const string Espacio = "http://kactus";

        #endregion

        #region Arranque

        public static void Main(string[] args)
        {
            var listener = Start(args.Length > 0 ? int.Parse(args[0]) : 8733, args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("Escuchando en 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static TcpListener Start(int port, int idleSeconds, int replyDelaySeconds = 0)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var cliente = listener.AcceptTcpClient();
                    new Thread(() => Atender(cliente, idleSeconds, replyDelaySeconds)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        #endregion

        #region Framing

        private static void Atender(TcpClient cliente, int idleSeconds, int replyDelaySeconds)
        {
            var sesion = new Sesion();
            var encoder = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().CreateSessionEncoder();
            var buffers = BufferManager.CreateBufferManager(0, int.MaxValue);
            using (cliente)
            {
                var stream = cliente.GetStream();
                if (idleSeconds > 0) stream.ReadTimeout = idleSeconds * 1000;
                try
                {
                    while (true)
                    {
                        switch (stream.ReadByte())
                        {
                            case 0x00: stream.ReadByte(); stream.ReadByte(); break;
                            case 0x01: case 0x03: stream.ReadByte(); break;
                            // The via record here, and the mode and encoding bytes above, are read
                            // and dropped without checks, so any address path or encoding is
                            // accepted; a WCF net.tcp host checks the via against its endpoint
                            // address instead.
                            case 0x02: stream.ReadExactly(new byte[LeerTamano(stream)]); break;
                            case 0x0C: stream.WriteByte(0x0B); break;
                            case 0x06:
                                var tamano = LeerTamano(stream);
                                var mensaje = buffers.TakeBuffer(tamano);
                                stream.ReadExactly(mensaje, 0, tamano);
                                var peticion = encoder.ReadMessage(new ArraySegment<byte>(mensaje, 0, tamano), buffers);
                                var respuesta = encoder.WriteMessage(Despachar(sesion, peticion), int.MaxValue, buffers);
                                Thread.Sleep(replyDelaySeconds * 1000);
                                stream.WriteByte(0x06);
                                EscribirTamano(stream, respuesta.Count);
                                stream.Write(respuesta.Array, respuesta.Offset, respuesta.Count);
                                break;
                            case 0x07: stream.WriteByte(0x07); return;
                            default: return;
                        }
                    }
                }
                catch (IOException)
                {
                    // sesion inactiva o conexion cerrada por el cliente: se descarta
                }
            }
        }

        private static int LeerTamano(Stream stream)
        {
            int tamano = 0, b, desplazamiento = 0;
            do
            {
                b = stream.ReadByte();
                if (b < 0) throw new EndOfStreamException();
                tamano |= (b & 0x7F) << desplazamiento;
                desplazamiento += 7;
            } while ((b & 0x80) != 0);
            return tamano;
        }

        private static void EscribirTamano(Stream stream, int tamano)
        {
            for (; tamano >= 0x80; tamano >>= 7) stream.WriteByte((byte)(tamano | 0x80));
            stream.WriteByte((byte)tamano);
        }

        #endregion

        #region Despacho

        private static Message Despachar(Sesion sesion, Message peticion)
        {
            var accion = peticion.Headers.Action;
            var operacion = accion.Substring(accion.LastIndexOf('/') + 1);
            var metodo = typeof(IKnmDpconWCF).GetMethod(operacion);
            var parametros = metodo.GetParameters();
            var args = new object[parametros.Length];
            var lector = peticion.GetReaderAtBodyContents();
            if (!lector.IsEmptyElement)
            {
                lector.ReadStartElement();
                foreach (var p in parametros)
                {
                    if (!p.IsOut) args[p.Position] = Serializador(p.ParameterType, p.Name).ReadObject(lector);
                }
            }

            Message respuesta;
            try
            {
                if (operacion != "ProgramLogin" && !sesion.Iniciada) throw new FaultException("Sesion no iniciada");
                var resultado = metodo.Invoke(sesion, BindingFlags.DoNotWrapExceptions, null, args, null);
                respuesta = Message.CreateMessage(peticion.Version, accion + "Response", new Cuerpo(escritor =>
                {
                    escritor.WriteStartElement(operacion + "Response", Espacio);
                    if (metodo.ReturnType != typeof(void)) Serializador(metodo.ReturnType, operacion + "Result").WriteObject(escritor, resultado);
                    foreach (var p in parametros)
                    {
                        if (p.ParameterType.IsByRef) Serializador(p.ParameterType, p.Name).WriteObject(escritor, args[p.Position]);
                    }
                    escritor.WriteEndElement();
                }));
            }
            catch (Exception ex)
            {
                respuesta = Message.CreateMessage(peticion.Version, new FaultCode("Receiver"), ex.Message, "http://www.w3.org/2005/08/addressing/soap/fault");
            }
            respuesta.Headers.RelatesTo = peticion.Headers.MessageId;
            return respuesta;
        }

        private static DataContractSerializer Serializador(Type tipo, string nombre)
        {
            return new DataContractSerializer(tipo.IsByRef ? tipo.GetElementType() : tipo, nombre, Espacio, new[] { typeof(object[]) });
        }

        private class Cuerpo : BodyWriter
        {
            private readonly Action<XmlDictionaryWriter> escribir;

            public Cuerpo(Action<XmlDictionaryWriter> escribir) : base(true)
            {
                this.escribir = escribir;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                escribir(writer);
            }
        }

        #endregion
    }
}
